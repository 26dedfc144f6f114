/*
 * One-time depreciation: the whole base is written off in the month computed, bypassing the
 * proportional spreading, rate table, seasonality and suspension checks of the base class.
 */
using CDNSrtb;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Common;

namespace Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers
{
    public class DepreciationValueComputerOneTimeMethod : DepreciationValueComputerBase
    {
        public DepreciationValueComputerOneTimeMethod(IOptimaDbConnectionFactory optimaDbConnectionFactory, bool bil, ISrodekTrwaly fixedAsset,
            YearMonthRange planYearMonthRange, DepreciationAdditionalExtendedParameters depreciationAdditionalExtendedParameters, ILoggerFactory loggerFactory) : base(
            optimaDbConnectionFactory, bil, fixedAsset, planYearMonthRange, depreciationAdditionalExtendedParameters, loggerFactory)
        {
        }

        protected override decimal ComputeValueBase(YearMonth yearAndMonth, DepreciationPlanElemData elemData)
        {
            if (ComputingForAssetAdmissionAndDepreciationStartMonth(yearAndMonth))
            {
                // The current month's improvement documents are added to the start value in the
                // month matching both dates, and to the plan's net value otherwise.
                return StartValue + elemData.ImprovementDocCurrMonth;
            }

            return elemData.NettoPlanCurrMonthStart + elemData.ImprovementDocCurrMonth;
        }

        protected override decimal ComputeValue(decimal valueBase, YearMonth yearAndMonth)
        {
            var vrB = valueBase;

            // Tax mode subtracts the relief: base 5000 and relief 1000 give 4000, while
            // balance-sheet mode returns 5000.
            if (!BalanceSheetMode)
            {
                vrB -= DepreciationAdditionalExtendedParameters.InvestmentReliefWhenReducingWriteOffs;
            }

            return vrB;
        }
    }
}
