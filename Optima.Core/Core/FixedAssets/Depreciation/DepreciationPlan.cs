using System.Collections.Generic;

namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// A fixed asset's depreciation plan: the asset's data, its months and the totals of the period.
    /// </summary>
    public class DepreciationPlan
    {
        public int SrTId { get; set; }
        public string FullDisplayIdent { get; set; }
        public string Name { get; set; }
        public int OrderNumber { get; set; }
        public string InventoryNumber { get; set; }
        public string KRST { get; set; }
        public DepreciationMethod DepreciationMethod { get; set; }
        public decimal DepreciationRate { get; set; }
        public decimal DepreciationCoefficient { get; set; }
        public DepreciationMethod DepreciationMethodAccounting { get; set; }
        public decimal DepreciationRateAccounting { get; set; }
        public decimal DepreciationCoefficientAccounting { get; set; }
        public bool IsAccounting { get; set; }
        public decimal InvestmentRelief { get; set; }
        /// <summary>
        /// Starts as an empty list on a new plan, so months can be added without a null check.
        /// </summary>
        public List<DepreciationPlanElem> Elements { get; set; } = new List<DepreciationPlanElem>();

        /// <summary>
        /// Period totals; each tax value has an Accounting twin for the balance-sheet side, like
        /// the monthly elements.
        /// </summary>
        public decimal WriteOffsPlanTotal { get; set; }
        public decimal WriteOffsPlanTotalAccounting { get; set; }
        public decimal WriteOffsDocumentTotal { get; set; }
        public decimal WriteOffsDocumentTotalAccounting { get; set; }
        public decimal DeviationTotal { get; set; }
        public decimal DeviationTotalAccounting { get; set; }
        public decimal NetPlanEndPeriod { get; set; }
        public decimal NetPlanEndPeriodAccounting { get; set; }
        public decimal NetDocumentEndPeriod { get; set; }
        public decimal NetDocumentEndPeriodAccounting { get; set; }
        public decimal GrossDocumentEndPeriod { get; set; }
        public decimal GrossDocumentEndPeriodAccounting { get; set; }
    }
}
