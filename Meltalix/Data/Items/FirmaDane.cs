using Common.Enums;
using System.Collections.Generic;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// The company (database) the accounting program is signed in to.
    /// </summary>
    public class FirmaDane
    {
        public string NazwaProgramFK { get; set; } = string.Empty;
        public string NIP { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public RodzajKsiegowosci RodzajKsiegowosci { get; set; }
        public List<Wspolnik> Wlasciciele { get; set; } = new List<Wspolnik>();
    }
}
