using System;

namespace Optima.Core.KSeF.Imports.Dto
{
    /// <summary>
    /// Metadane pojedynczej faktury pobranej z KSeF.
    /// </summary>
    public class KSeFInvoiceMetadataDto
    {
        /// <summary>Kod systemu.</summary>
        public string SystemCode { get; set; }
        
        /// <summary>Wersja schematu.</summary>
        public string SchemaVersion { get; set; }
        
        /// <summary>Termin płatności w dniach.</summary>
        public int? Termin { get; set; }
        
        /// <summary>Identyfikator formy płatności.</summary>
        public int? PaymentFormId { get; set; }

        /// <summary>
        /// The contractor's payment form (DKF_FplEID), set by ContractorDataEnricher.
        /// </summary>
        public int? FPlEId { get; set; }
        
        /// <summary>Termin płatności jako data.</summary>
        public DateTime? TerminPlatnosciE { get; set; }
        
        /// <summary>Tryb obsługi podmiotu.</summary>
        public int PodmiotMode { get; set; } = 2;
        
        /// <summary>Typ podmiotu.</summary>
        public int? PodmiotTyp { get; set; }
        
        /// <summary>Identyfikator podmiotu.</summary>
        public int? PodmiotId { get; set; }
        
        /// <summary>Kod kraju (kontrahent).</summary>
        public string KodKraju { get; set; }
        
        /// <summary>Województwo (kontrahent).</summary>
        public string Wojewodztwo { get; set; }
        
        /// <summary>Powiat (kontrahent).</summary>
        public string Powiat { get; set; }
        
        /// <summary>Gmina (kontrahent).</summary>
        public string Gmina { get; set; }
        
        /// <summary>Ulica (kontrahent).</summary>
        public string Ulica { get; set; }
        
        /// <summary>Numer domu (kontrahent).</summary>
        public string NrDomu { get; set; }
        
        /// <summary>Numer lokalu (kontrahent).</summary>
        public string NrLokalu { get; set; }
        
        /// <summary>Miejscowość (kontrahent).</summary>
        public string Miejscowosc { get; set; }
        
        /// <summary>Kod pocztowy (kontrahent).</summary>
        public string KodPocztowy { get; set; }
        
        /// <summary>Poczta (kontrahent).</summary>
        public string Poczta { get; set; }
        
        /// <summary>GLN (kontrahent).</summary>
        public string GLN { get; set; }
        
        /// <summary>Identyfikator kategorii kontrahenta.</summary>
        public int? KatId { get; set; }
        
        /// <summary>Nazwa kategorii kontrahenta.</summary>
        public string Kategoria { get; set; }
        
        /// <summary>Identyfikator rejestru.</summary>
        public int RejestrTyp { get; set; }
        
        /// <summary>Data pozyskania.</summary>
        public DateTime DataPozyskania { get; set; }
        
        /// <summary>Data wystawienia dokumentu.</summary>
        public DateTime DataWystawienia { get; set; }
        
        /// <summary>Numer faktury.</summary>
        public string NumerDokumentu { get; set; }
        
        /// <summary>Numer nadany przez KSeF.</summary>
        public string NumerKSeF { get; set; }
        
        /// <summary>NIP kontrahenta.</summary>
        public string NIP { get; set; }
        
        /// <summary>Prefiks krajowy NIP (kontrahent).</summary>
        public string NIPKraj { get; set; }
        
        /// <summary>Pełna nazwa kontrahenta.</summary>
        public string PelnaNazwa { get; set; }
        
        /// <summary>Wartość netto.</summary>
        public decimal Netto { get; set; }
        
        /// <summary>Podatek VAT.</summary>
        public decimal VAT { get; set; }
        
        /// <summary>Wartość brutto.</summary>
        public decimal Brutto { get; set; }
        
        /// <summary>Kod waluty dokumentu.</summary>
        public string Waluta { get; set; }
        
        /// <summary>Sposób ewidencjonowania.</summary>
        public int Ewidencja { get; set; }
        
        /// <summary>Serwer KSeF.</summary>
        public int Server { get; set; }
    }
}
