/*
 * Declares depreciation planning for a fixed asset. A plan can be built over a year-month range,
 * or up to a document month with the asset given either by id or as an already loaded
 * ISrodekTrwaly. Write-off values for a plan element in one month are computed separately for
 * balance sheet or cost, with a dedicated natural-method variant. Supporting members expose the
 * suspension dictionaries and the accounting period data, check single months given as an int, and
 * round amounts.
 */
using System.Collections.Generic;
using Optima.Core.Common;
using Optima.Results;
using CDNSrtb;
using Optima.Core.FixedAssets.Config;

namespace Optima.Core.FixedAssets.Depreciation.Generators
{
    public interface IDepreciationPlanGenerator
    {
        OptimaResult<DepreciationPlan> Generate(
            int fixedAssetId,
            YearMonthRange yearMonthRange,
            DepreciationAdditionalParameters depreciationAdditionalParameters);

        OptimaResult<DepreciationPlan> GenerateForDocument(
            int fixedAssetId,
            YearMonth documentYearAndMonth,
            DepreciationAdditionalParameters depreciationAdditionalParameters);

        OptimaResult<DepreciationPlan> GenerateForDocument(
            ISrodekTrwaly fixedAsset,
            YearMonth documentYearAndMonth,
            DepreciationAdditionalParameters depreciationAdditionalParameters);

        /// <summary>
        /// Keyed by int with a bool per key. It is kept separate from the balance sheet dictionary
        /// so that cost and balance sheet suspensions can differ.
        /// </summary>
        Dictionary<int, bool> CostSuspensionsDictionary { get; }

        WriteOffData ComputeDepreciationValues(
            DepreciationPlanElem planElement,
            YearMonth yearAndMonth,
            BalanceSheetOrCost balanceSheetOrCost);

        Dictionary<int, bool> BalanceSheetSuspensionsDictionary { get; }

        /// <summary>
        /// Both month checks take the year and month as one int rather than a YearMonth, and choose
        /// between balance sheet and cost through the second argument.
        /// </summary>
        bool IsNotSeasonExcludedInThisMonth(int yearAndMonthAsInt, BalanceSheetOrCost balanceSheetOrCost);
        bool IsNotSuspendedInThisMonth(int yearAndMonthAsInt, BalanceSheetOrCost balanceSheetOrCost);

        WriteOffData ComputeDepreciationValuesByNaturalMethod(
            DepreciationPlanElem planElement,
            YearMonth yearAndMonth,
            BalanceSheetOrCost balanceSheetOrCost);

        /// <summary>
        /// A single decimal rounding step is exposed so that every depreciation amount can be
        /// rounded in the same way.
        /// </summary>
        decimal RoundDepreciationValue(decimal amount);

        IDictionary<int, AccountingPeriodYmData> AccountingPeriodYmDataDict { get; }
    }
}
