using Meltalix.Data.Interfaces;
using System;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// What a module's login dialog hands back: the signed-in program and the options of the
    /// working session.
    /// </summary>
    public class LoginFkDialogResult
    {
        public IProgramFKClass ProgramFK { get; set; }
        public DateTime OkresRoboczy { get; set; }
        public DateTime DataOd { get; set; }
        public DateTime DataDo { get; set; }
        public string TypDokumentu { get; set; }
        public bool TrybPoprawiania { get; set; }
        public bool ZakupSprzedazZlozona { get; set; }
        public bool OdwzorowanieKategorii { get; set; }
        public bool FasterInput { get; set; }
        public bool EodMode { get; set; }
        public bool DodajSkanyDoFK { get; set; }
        public bool RozliczenieKB { get; set; }
        public bool Niezatwierdzone { get; set; }
    }
}
