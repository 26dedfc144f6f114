// Stands in for the OCR library's (MeltalixOCR) VAT line: amounts and rate as read, and once the
// invoice is checked, the accounting program's category, rate, column, kind and deduction.
namespace MeltalixOCR.DaneFaktury
{
    using Common.Enums;
    using MeltalixOCR.DaneFaktury.HelperItems;

    public class NrPozycjiClass
    {
        public int LpPozycji { get; set; }
        public decimal KwotaNetto { get; set; }
        public decimal KwotaVat { get; set; }
        public string StawkaVat { get; set; } = string.Empty;
        public StawkaVatMob StawkaVatMob { get; set; }
        public string StawkaVatId { get; set; }
        public string Kategoria { get; set; } = string.Empty;
        public string KategoriaOpis { get; set; } = string.Empty;
        public int? KolumnaKPR { get; set; }
        public int? OdlcizeniaVatId { get; set; }
        public int RodzajZakupId { get; set; }
        public bool Podzielono { get; set; }
        /// <summary>Where the line was read on the page.</summary>
        public PositionItem Position { get; set; }
    }
}
