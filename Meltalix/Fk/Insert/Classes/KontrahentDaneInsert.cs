namespace Fk.Insert.Classes
{
    /// <summary>
    /// A contractor's defaults for its purchase entries in InsERT GT: deduction method, special
    /// VAT case and purchase kind, each null when the contractor has none.
    /// </summary>
    public class KontrahentDaneInsert
    {
        public int? Odliczenie { get; set; }
        public int? PrzypadekSzczegVAT { get; set; }
        public int? Rodzaj { get; set; }
    }
}
