// Stand-in for the InsERT GT program's database model (entity model of its SQL database): a row of
// the VAT register table vat__EwidVAT.
using System;

namespace Fk.Insert.DB.V180
{
    public class vat__EwidVAT
    {
        public int ev_Id { get; set; }
        public int ev_EwidencjaId { get; set; }
        public string ev_NrDokumentu { get; set; }
        public int ev_KontrahentId { get; set; }
        public DateTime ev_DataWystawienia { get; set; }
        public string ev_Opis { get; set; }
        public decimal ev_Netto { get; set; }
        public decimal ev_KwotaVAT { get; set; }
        public decimal ev_Brutto { get; set; }
        public string ev_FormaPlatnosci { get; set; }
        public DateTime? ev_Termin { get; set; }
        public int? ev_RodzajZakupu { get; set; }
        public int? ev_SposobOdliczania { get; set; }
        public int ev_MalyPojazd { get; set; }
        public DateTime? ev_DataOtrzymania { get; set; }
        public DateTime? ev_DataZakDostawy { get; set; }
        public int ev_RokVAT { get; set; }
        public int ev_MiesiacVAT { get; set; }
    }
}
