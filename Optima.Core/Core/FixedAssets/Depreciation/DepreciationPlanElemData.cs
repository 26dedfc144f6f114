/*
 * Holds five decimal amounts of one plan month, set once by the constructor and exposed through
 * get-only properties, so nothing can change them after construction.
 */
namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// What a value computer reads of a plan month (of one side, tax or balance sheet).
    /// </summary>
    public class DepreciationPlanElemData
    {
        /// <summary>
        /// Arguments are stored as given, with no checks; all five are decimals, so swapping two at
        /// a call site still compiles.
        /// </summary>
        public DepreciationPlanElemData(decimal baseValueCurrMonth, decimal nettoPlanCurrMonthStart, decimal writeOffPrevYearsDoc, decimal writeOffPrevYearsPlan, decimal improvementDocCurrMonth)
        {
            BaseValueCurrMonth = baseValueCurrMonth;
            NettoPlanCurrMonthStart = nettoPlanCurrMonthStart;
            WriteOffPrevYearsDoc = writeOffPrevYearsDoc;
            WriteOffPrevYearsPlan = writeOffPrevYearsPlan;
            ImprovementDocCurrMonth = improvementDocCurrMonth;
        }

        public decimal BaseValueCurrMonth { get; }
        public decimal NettoPlanCurrMonthStart { get; }
        public decimal WriteOffPrevYearsDoc { get; }
        public decimal WriteOffPrevYearsPlan { get; }
        public decimal ImprovementDocCurrMonth { get; }
    }
}
