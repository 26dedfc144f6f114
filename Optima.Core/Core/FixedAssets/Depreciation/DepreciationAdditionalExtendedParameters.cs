using System.Collections.Generic;
using Optima.Core.FixedAssets.Config;

namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// The caller's parameters with what the plan generator worked out: the accounting periods and
    /// the investment relief that reduces the write-offs.
    /// </summary>
    public class DepreciationAdditionalExtendedParameters
    {
        public DepreciationAdditionalExtendedParameters(DepreciationAdditionalParameters depreciationAdditionalParameters, IDictionary<int, AccountingPeriodYmData> accountingPeriodYmDataDict, decimal investmentReliefWhenReducingWriteOffs)
        {
            DepreciationAdditionalParameters = depreciationAdditionalParameters;
            AccountingPeriodYmDataDict = accountingPeriodYmDataDict;
            InvestmentReliefWhenReducingWriteOffs = investmentReliefWhenReducingWriteOffs;
        }

        public DepreciationAdditionalParameters DepreciationAdditionalParameters { get; }
        public IDictionary<int, AccountingPeriodYmData> AccountingPeriodYmDataDict { get; }
        public decimal InvestmentReliefWhenReducingWriteOffs { get; }
    }
}
