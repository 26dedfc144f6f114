using Optima.Core.Common;

namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// One month of a depreciation plan: the tax (cost) values and their balance-sheet
    /// ("Accounting") twins.
    /// </summary>
    public class DepreciationPlanElem
    {
        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Computed on every read from Year and Month, so it always matches them; changing either
        /// property changes it.
        /// </summary>
        public YearMonth YearMonth => new YearMonth(Year, Month);

        public decimal DepreciationBase { get; set; }
        public decimal DepreciationBaseAccounting { get; set; }
        public decimal Deviation { get; set; }
        public decimal DeviationAccounting { get; set; }
        public decimal GrossDocumentCurrentMonth { get; set; }
        public decimal GrossDocumentCurrentMonthAccounting { get; set; }
        public decimal GrossDocumentStartMonth { get; set; }
        public decimal GrossDocumentStartMonthAccounting { get; set; }
        public decimal ImprovementDocumentCurrentMonth { get; set; }
        public decimal ImprovementDocumentCurrentMonthAccounting { get; set; }
        public decimal NetDocumentEndMonth { get; set; }
        public decimal NetDocumentEndMonthAccounting { get; set; }
        public decimal NetDocumentStartMonth { get; set; }
        public decimal NetDocumentStartMonthAccounting { get; set; }
        public decimal NetPlanEndMonth { get; set; }
        public decimal NetPlanEndMonthAccounting { get; set; }
        public decimal NetPlanStartMonth { get; set; }
        public decimal NetPlanStartMonthAccounting { get; set; }
        public decimal WriteOffsDocument { get; set; }
        public decimal WriteOffsDocumentAccounting { get; set; }
        public decimal WriteOffsDocumentPRZ { get; set; }
        public decimal WriteOffsDocumentPRZAccounting { get; set; }
        public decimal WriteOffsDocumentPreviousYears { get; set; }
        public decimal WriteOffsDocumentPreviousYearsAccounting { get; set; }
        public decimal WriteOffsDocumentStartMonth { get; set; }
        public decimal WriteOffsDocumentStartMonthAccounting { get; set; }
        public decimal WriteOffsDocumentWithoutLT { get; set; }
        public decimal WriteOffsDocumentWithoutLTAccounting { get; set; }
        public decimal WriteOffsPlan { get; set; }
        public decimal WriteOffsPlanAccounting { get; set; }
        public decimal WriteOffsPlanPreviousYears { get; set; }
        public decimal WriteOffsPlanPreviousYearsAccounting { get; set; }
        public decimal WriteOffsPlanStartMonth { get; set; }
        public decimal WriteOffsPlanStartMonthAccounting { get; set; }
        /// <summary>
        /// Values before rounding, kept next to WriteOffsPlan. The Accounting twin puts Accounting
        /// before Unrounded, unlike the other pairs, so a search by suffix misses it.
        /// </summary>
        public decimal WriteOffsPlanUnrounded { get; set; }
        public decimal WriteOffsPlanAccountingUnrounded { get; set; }
    }
}
