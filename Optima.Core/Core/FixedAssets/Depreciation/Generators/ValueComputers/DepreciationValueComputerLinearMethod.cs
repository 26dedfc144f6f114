/*
 * Linear depreciation. The base is the current month's base value, or the asset's start value in
 * the month both dates coincide. The value comes from ComputeValueProportionally with the asset's
 * factor, so the rate table, seasonality, suspensions and tax-mode relief all apply.
 */
using CDNSrtb;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.Common;

namespace Optima.Core.FixedAssets.Depreciation.Generators.ValueComputers
{
    public class DepreciationValueComputerLinearMethod : DepreciationValueComputerBase
    {
        public DepreciationValueComputerLinearMethod(IOptimaDbConnectionFactory optimaDbConnectionFactory, bool bil, ISrodekTrwaly fixedAsset,
            YearMonthRange planYearMonthRange, DepreciationAdditionalExtendedParameters depreciationAdditionalExtendedParameters, ILoggerFactory loggerFactory) : base(
            optimaDbConnectionFactory, bil, fixedAsset, planYearMonthRange, depreciationAdditionalExtendedParameters, loggerFactory)
        {
        }

        protected override decimal ComputeValueBase(YearMonth yearAndMonth, DepreciationPlanElemData elemData)
        {
            if (ComputingForAssetAdmissionAndDepreciationStartMonth(yearAndMonth))
            {
                return StartValue;
            }

            // Outside that month, no prior write-offs are subtracted, unlike the degressive
            // method.
            return elemData.BaseValueCurrMonth;
        }

        protected override decimal ComputeValue(decimal valueBase, YearMonth yearAndMonth)
        {
            return ComputeValueProportionally(valueBase, yearAndMonth, DeprFactor);
        }
    }
}
