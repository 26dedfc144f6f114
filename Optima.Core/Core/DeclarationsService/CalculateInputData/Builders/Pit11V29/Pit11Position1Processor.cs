/*
 * Routes one PIT-11 position 1 payout to the processor that matches its advance-exemption type, so
 * that the payout's revenue, costs, contributions and tax land in the right buckets of inputData.
 * When optional costs are requested, it first totals theoretical deductible costs month by month
 * over the declaration header's period. For each month it fetches taxpayer data for the month-end
 * through the taxpayer data helper and reads base and increased cost amounts from configuration.
 * That single total is passed to the processors that take it; the others receive only the input
 * data and the payout.
 */
using System;
using System.Threading.Tasks;
using Optima.Core.Abstractions;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal class Pit11Position1Processor : IPit11Position1Processor
    {
        private readonly ITaxpayerDataHelper _taxpayerDataHelper;
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly IPit11ExemptProcessor _exemptProcessor;
        private readonly IPit11Under26LimitProcessor _under26LimitProcessor;
        private readonly IPit11RetirementProcessor _retirementProcessor;

        public Pit11Position1Processor(ITaxpayerDataHelper taxpayerDataHelper,
            IOptimaConfiguration optimaConfiguration,
            IPit11ExemptProcessor exemptProcessor,
            IPit11Under26LimitProcessor under26LimitProcessor,
            IPit11RetirementProcessor retirementProcessor)
        {
            _taxpayerDataHelper = taxpayerDataHelper;
            _optimaConfiguration = optimaConfiguration;
            _exemptProcessor = exemptProcessor;
            _under26LimitProcessor = under26LimitProcessor;
            _retirementProcessor = retirementProcessor;
        }

        /// <summary>
        /// The theoretical total is computed once per call before branching, even for exemption
        /// types whose processors do not receive it; with useOptionalCosts false it stays 0.
        /// </summary>
        public async Task ProcessPit11Position1(
            Pit11TaxReturnInputData inputData,
            TaxAdvanceExemptionDetailedType advanceExemptionType,
            Pit11PayoutRow payout,
            Pit11ScanResult scanResults,
            bool useOptionalCosts)
        {
            var theoreticalCosts = useOptionalCosts
                ? await CalculateTheoreticalCosts(inputData.Taxpayer.Id,
                    inputData.DeclarationDataHeader.DateFrom,
                    inputData.DeclarationDataHeader.DateTo)
                : 0m;

            // A type not listed below matches no case, so the payout adds nothing to inputData.
            // The two retirement handlers that look up the exemption cause are awaited; the others
            // run synchronously.
            switch (advanceExemptionType)
            {
                case TaxAdvanceExemptionDetailedType.None:
                    _exemptProcessor.ProcessNoExemption(inputData, payout, useOptionalCosts, theoreticalCosts);
                    break;

                case TaxAdvanceExemptionDetailedType.Under26WithoutExemption:
                    _under26LimitProcessor.ProcessUnder26WithoutExemption(inputData, payout, scanResults, useOptionalCosts, theoreticalCosts);
                    break;

                case TaxAdvanceExemptionDetailedType.Under26WithExemption:
                    _under26LimitProcessor.ProcessUnder26WithExemption(inputData, payout);
                    break;

                case TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded:
                    _under26LimitProcessor.ProcessUnder26LimitExceeded(inputData, payout, scanResults, useOptionalCosts, theoreticalCosts);
                    break;

                case TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption:
                    _retirementProcessor.ProcessRetirementAgeWithoutExemption(inputData, payout, scanResults, useOptionalCosts, theoreticalCosts);
                    break;

                case TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded:
                    await _retirementProcessor.ProcessRetirementAgeLimitExceeded(inputData, payout, inputData.Taxpayer.Id, scanResults, useOptionalCosts, theoreticalCosts);
                    break;

                // SpecialCaseWithExemption shares the retirement handler, which receives the
                // detailed type so it can apply its special-case revenue rules.
                case TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption:
                case TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption:
                    await _retirementProcessor.ProcessRetirementAgeWithExemption(inputData, payout, advanceExemptionType, inputData.Taxpayer.Id);
                    break;
            }
        }

        /// <summary>
        /// Sums one monthly cost for each calendar month from startDate's month to endDate's month
        /// within startDate's year, then rounds to two decimals (Math.Round on double, midpoint to
        /// even) before converting to decimal. Example: a January to March period gives monthsCount
        /// 3 and months 1, 2, 3; with a base cost of 250 and multipliers 1, 1 and 2 the total is
        /// 250 + 250 + 500 = 1000.
        /// </summary>
        private async Task<decimal> CalculateTheoreticalCosts(int employeeId, DateTime startDate, DateTime endDate)
        {
            var totalCosts = 0d;
            var declarationYear = startDate.Year;
            var startMonth = startDate.Month;
            var monthsCount = endDate.Month - startMonth + 1;
            var standardCost = GetBaseTaxDeductibleCost(startDate);

            for (var month = startMonth; month < startMonth + monthsCount; month++)
            {
                // Taxpayer data is requested for the last day of each month in UTC, e.g. 28 or 29
                // February depending on the year.
                var actualDate = new DateTime(declarationYear, month, DateTime.DaysInMonth(declarationYear, month), 0, 0, 0, DateTimeKind.Utc);
                var taxpayerData = await _taxpayerDataHelper.GetTaxpayerData(employeeId, actualDate);

                var multiplier = taxpayerData.TaxDeductibleCostsMultiplier;
                var costType = taxpayerData.TaxDeductibleCosts;

                // An eligible month adds the configured increased cost once and ignores the
                // multiplier; otherwise the base cost is scaled by the multiplier, so a multiplier
                // of 0 adds nothing.
                var additionalCost = IsEligibleForIncreasedCost(costType, multiplier)
                    ? GetIncreasedTaxDeductibleCost(startDate)
                    : standardCost * multiplier;

                totalCosts += additionalCost;
            }

            return (decimal)Math.Round(totalCosts, 2);
        }

        /// <summary>
        /// Eligible when the cost type is 3 or 4, or when the multiplier equals 1.25 within a
        /// tolerance of 0.0001, which absorbs floating-point error.
        /// </summary>
        private bool IsEligibleForIncreasedCost(int costType, double multiplier)
        {
            return costType == 3 || costType == 4 || Math.Abs(multiplier - 1.25) < 0.0001;
        }

        /// <summary>
        /// Both cost readers query configuration at the period start date, not at each month's
        /// date.
        /// </summary>
        private double GetBaseTaxDeductibleCost(DateTime dateFrom)
        {
            return _optimaConfiguration.GetValueOrDefault<double>("/Program/Płace/Podatki/Koszty uzyskania", dateFrom);
        }

        private double GetIncreasedTaxDeductibleCost(DateTime dateFrom)
        {
            return _optimaConfiguration.GetValueOrDefault<double>("/Program/Płace/Podatki/Koszty uzyskania podwyższone", dateFrom);
        }
    }
}
