/*
 * Degressive depreciation. The base is the current base value less previous years' write-offs. The
 * monthly value is the larger of two amounts: the factor-weighted amount on that reduced base, and
 * a factor-1 amount on the undiminished base.
 */
using CDNSrtb;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Common;

namespace Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers
{
    public class DepreciationValueComputerDegressiveMethod : DepreciationValueComputerBase
    {
        public DepreciationValueComputerDegressiveMethod(IOptimaDbConnectionFactory optimaDbConnectionFactory, bool bil, ISrodekTrwaly fixedAsset,
            YearMonthRange planYearMonthRange, DepreciationAdditionalExtendedParameters depreciationAdditionalExtendedParameters, ILoggerFactory loggerFactory) : base(
            optimaDbConnectionFactory, bil, fixedAsset, planYearMonthRange, depreciationAdditionalExtendedParameters, loggerFactory)
        {
        }

        protected override decimal ComputeValueBase(YearMonth yearAndMonth, DepreciationPlanElemData elemData)
        {
            // In the month matching both dates the base is the asset's start value.
            if (ComputingForAssetAdmissionAndDepreciationStartMonth(yearAndMonth))
            {
                return StartValue;
            }

            // The flag chooses whether previous years' write-offs come from booked documents or
            // from the plan.
            if (DepreciationAdditionalExtendedParameters.DepreciationAdditionalParameters.IncludeExistingDocumentsWriteOffs)
            {
                return elemData.BaseValueCurrMonth - elemData.WriteOffPrevYearsDoc;
            }
            else
            {
                return elemData.BaseValueCurrMonth - elemData.WriteOffPrevYearsPlan;
            }
        }

        protected override decimal ComputeValue(decimal valueBase, YearMonth yearAndMonth)
        {
            var computedValue = ComputeValueProportionally(valueBase, yearAndMonth, DeprFactor);

            // BaseValueCurrMonth was set by Compute before this call, so this is the linear amount
            // on the full base.
            var baseValue = ComputeValueProportionally(BaseValueCurrMonth, yearAndMonth, 1M);

            // Example: a degressive amount of 80 against 100 on the full base gives 100.
            if (computedValue < baseValue)
            {
                computedValue = baseValue;
            }

            return computedValue;
        }

    }
}
