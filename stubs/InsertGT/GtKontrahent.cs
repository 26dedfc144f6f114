// Stand-in for the InsERT GT program: a contractor.
namespace InsertGT
{
    public class GtKontrahent
    {
        public int Id { get; set; }
        public string Symbol { get; set; } = string.Empty;
        public string Nazwa { get; set; } = string.Empty;
        public string NIP { get; set; } = string.Empty;
        public string Pesel { get; set; } = string.Empty;
        public string Ulica { get; set; } = string.Empty;
        public string KodPocztowy { get; set; } = string.Empty;
        public string Miejscowosc { get; set; } = string.Empty;
        /// <summary>Defaults of the contractor's purchase entries: deduction method, special VAT case, purchase kind.</summary>
        public int? Odliczenie { get; set; }
        public int? PrzypadekSzczegVAT { get; set; }
        public int? Rodzaj { get; set; }
    }
}
