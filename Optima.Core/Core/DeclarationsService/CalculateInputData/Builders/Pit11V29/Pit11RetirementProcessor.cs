/*
 * Adds retirement-age and special-case payouts to the PIT-11 totals in inputData.TaxpayerIncome.
 * Each method splits pension and health contributions between taxable and exempt buckets and
 * records the advance tax in the employment or retirement bucket. It then routes the payout's
 * value by its standard type to the basis-tax processor or the standard employment processor,
 * which perform the revenue and cost split. The two exemption-aware methods first fetch the PIT
 * exemption cause for the payout's declaration month and register it as the exempt revenue type.
 * Every update made in this class is an addition, so totals build up across successive payouts.
 */
using System;
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal class Pit11RetirementProcessor : IPit11RetirementProcessor
    {
        private readonly ITaxpayerDataHelper _taxpayerDataHelper;
        private readonly IPit11Checker _checker;
        private readonly IPit11ExemptProcessor _exemptProcessor;
        private readonly IPit11StandardEmploymentProcessor _standardEmploymentProcessor;
        private readonly IPit11BasisTaxProcessor _basisTaxProcessor;

        public Pit11RetirementProcessor(
            ITaxpayerDataHelper taxpayerDataHelper,
            IPit11Checker checker,
            IPit11ExemptProcessor exemptProcessor,
            IPit11StandardEmploymentProcessor standardEmploymentProcessor,
            IPit11BasisTaxProcessor basisTaxProcessor)
        {
            _taxpayerDataHelper = taxpayerDataHelper;
            _checker = checker;
            _exemptProcessor = exemptProcessor;
            _standardEmploymentProcessor = standardEmploymentProcessor;
            _basisTaxProcessor = basisTaxProcessor;
        }

        /// <summary>
        /// The exemption cause for the payout's own declaration year and month is fetched and
        /// registered before any amount is added.
        /// </summary>
        public async Task ProcessRetirementAgeWithExemption(
            Pit11TaxReturnInputData inputData,
            Pit11PayoutRow payout,
            TaxAdvanceExemptionDetailedType advanceExemptionType,
            int employeeId)
        {
            var exemptionCause = await _taxpayerDataHelper.GetPitExemption(employeeId, payout.DeclarationYear, payout.DeclarationMonth);
            _exemptProcessor.SetExemptRevenueType(inputData, exemptionCause);

            // With full exemption, the whole pension contribution goes to
            // SocialContributionsExemptPIT. Otherwise it is split: a contribution of 300 with 100
            // exempted puts 200 in SocialContributionsExemptPIT and 100 in SocialContributionsOdl.
            // The health contribution is added in full either way.
            if (!_checker.ShouldSkipContributionCalculation(payout))
            {
                if (payout.AdvanceTaxExempted == TaxAdvanceExemptionType.FullExemption)
                {
                    inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT += payout.PensionContribution;
                }
                else
                {
                    inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT +=
                        payout.PensionContribution - payout.PensionContributionExempted;
                    inputData.TaxpayerIncome.Contributions.SocialContributionsOdl += payout.PensionContributionExempted;
                }

                inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            }

            // This runs even when contribution calculation is skipped.
            _exemptProcessor.AddToExemptRevenue_Art21Pts152To154(inputData, payout);

            // Only the domestic special-case branch below uses this reduced value; the abroad
            // branch starts from the full payout value.
            var valueMinusExempt = payout.Value - payout.PitExemptedBasicAmount;

            // For RetirementAgeWithExemption no revenue or cost is added here, only the
            // conditional tax below. A special-case payout abroad whose standard type is not for
            // basis tax adds nothing from this block.
            if (advanceExemptionType == TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption)
            {
                if (payout.PayrollForAbroad && _checker.IsStandardTypeForBasisTax(payout.StandardType))
                {
                    // The proportional method or the Pit standard type sends the non-Kup50 part to
                    // taxable Revenue; otherwise that part goes to ExemptIncome. Example: a value
                    // of 6000 with 1000 Kup50 revenue adds 5000 to one of them and 1000 to
                    // RevenueKup50.
                    if (payout.PropotionalMethod || payout.StandardType == CDNPlcfg.StandardowyTypSkladnikaEnum.Pit)
                    {
                        inputData.TaxpayerIncome.EmploymentIncome.Revenue += payout.Value - payout.Revenue50DeductibleExpenses;
                    }
                    else
                    {
                        inputData.TaxpayerIncome.EmploymentIncome.ExemptIncome += payout.Value - payout.Revenue50DeductibleExpenses;
                    }

                    inputData.TaxpayerIncome.EmploymentIncome.Costs += payout.Costs - payout.Costs50DeductibleExpenses;
                    inputData.TaxpayerIncome.EmploymentIncome.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                    inputData.TaxpayerIncome.EmploymentIncome.CostsKup50 += payout.Costs50DeductibleExpenses;
                    inputData.TaxpayerIncome.EmploymentIncome.Tax += (decimal)payout.AdvanceTax;
                }
                else if (!payout.PayrollForAbroad)
                {
                    inputData.TaxpayerIncome.EmploymentIncome.Revenue += valueMinusExempt - payout.Revenue50DeductibleExpenses;
                    inputData.TaxpayerIncome.EmploymentIncome.Costs += payout.Costs - payout.Costs50DeductibleExpenses;
                    inputData.TaxpayerIncome.EmploymentIncome.Tax += (decimal)payout.AdvanceTax;
                    inputData.TaxpayerIncome.EmploymentIncome.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                    inputData.TaxpayerIncome.EmploymentIncome.CostsKup50 += payout.Costs50DeductibleExpenses;
                }
            }

            // Tax on an exempt retirement-age payout is recorded only for the
            // RetireeWithoutPension cause and a positive advance tax; other causes leave the tax
            // out.
            if (advanceExemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption &&
                payout.AdvanceTaxExemptionCause == TaxAdvanceExemptionCause.RetireeWithoutPension &&
                payout.AdvanceTax > 0)
            {
                inputData.TaxpayerIncome.RetirementIncome.Tax += (decimal)payout.AdvanceTax;
            }
        }

        /// <summary>
        /// Handles a retirement-age payout with no exemption: the full payout value is used, and
        /// contributions go to the taxable SocialContributions bucket.
        /// </summary>
        public void ProcessRetirementAgeWithoutExemption(
            Pit11TaxReturnInputData inputData,
            Pit11PayoutRow payout,
            Pit11ScanResult scanResult,
            bool useOptionalCosts,
            decimal theoreticalCosts)
        {
            if (!_checker.ShouldSkipContributionCalculation(payout))
            {
                inputData.TaxpayerIncome.Contributions.SocialContributions += payout.PensionContribution;
                inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            }

            // The tax goes to EmploymentIncome only when the scan saw standard advance tax,
            // benefit rows and non-zero standard tax. Failing that, it goes to RetirementIncome if
            // the scan saw any retirement-type row; otherwise it is not recorded.
            if (scanResult.StandardAdvanceTax && scanResult.IsBenefit && scanResult.IsStandardTaxNotZero)
            {
                inputData.TaxpayerIncome.EmploymentIncome.Tax += (decimal)payout.AdvanceTax;
            }
            else if (scanResult.RetirementAdvanceTax)
            {
                inputData.TaxpayerIncome.RetirementIncome.Tax += (decimal)payout.AdvanceTax;
            }

            // Basic-salary types take the full standard employment path. Among the rest, types
            // that form the taxable social contribution basis add no revenue or cost, basis-tax
            // types go to the basis-tax processor, and all others get the standard revenue and
            // cost handling. Every target is RetirementIncome.
            if (!_checker.IsStandardTypeForBasicSalary(payout.StandardType))
            {
                if (!_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType))
                {
                    if (_checker.IsStandardTypeForBasisTax(payout.StandardType))
                    {
                        _basisTaxProcessor.ProcessIncomeForBasisTax(payout, payout.Value, inputData.TaxpayerIncome.RetirementIncome);
                    }
                    else
                    {
                        _standardEmploymentProcessor.ApplyStandardRevenueCostHandling(
                            payout,
                            inputData.TaxpayerIncome.RetirementIncome,
                            payout.Value,
                            useOptionalCosts,
                            theoreticalCosts);
                    }
                }
            }
            else
            {
                _standardEmploymentProcessor.ProcessStandardEmployment(
                    inputData,
                    payout,
                    inputData.TaxpayerIncome.RetirementIncome,
                    payout.Value,
                    useOptionalCosts,
                    theoreticalCosts);
            }
        }

        /// <summary>
        /// Handles a retirement-age payout that exceeds the exemption limit. The value handed on is
        /// what CalculateExemptValue returns rather than payout.Value, and the routing matches the
        /// method above.
        /// </summary>
        public async Task ProcessRetirementAgeLimitExceeded(
            Pit11TaxReturnInputData inputData,
            Pit11PayoutRow payout,
            int employeeId,
            Pit11ScanResult scanResult,
            bool useOptionalCosts,
            decimal theoreticalCosts)
        {
            var exemptionCause = await _taxpayerDataHelper.GetPitExemption(employeeId, payout.DeclarationYear, payout.DeclarationMonth);
            _exemptProcessor.SetExemptRevenueType(inputData, exemptionCause);

            var exemptValue = _exemptProcessor.CalculateExemptValue(payout);

            // The exempted contribution parts go to the taxable buckets and the remainders to the
            // exempt side. For example, a pension contribution of 300 with 120 exempted adds 120
            // to SocialContributions and 180 to SocialContributionsExemptPIT. The two health
            // additions sum to the full HealthInsuranceContribution.
            if (!_checker.ShouldSkipContributionCalculation(payout))
            {
                inputData.TaxpayerIncome.Contributions.SocialContributions += payout.PensionContributionExempted;
                inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContributionExempted;

                inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT +=
                    payout.PensionContribution - payout.PensionContributionExempted;
                inputData.TaxpayerIncome.ExemptRevenue.HealthContributions +=
                    payout.HealthInsuranceContribution - payout.HealthInsuranceContributionExempted;
            }

            _exemptProcessor.AddToExemptRevenue_Art21Pts152To154(inputData, payout);

            if (scanResult.StandardAdvanceTax && scanResult.IsBenefit && scanResult.IsStandardTaxNotZero)
            {
                inputData.TaxpayerIncome.EmploymentIncome.Tax += (decimal)payout.AdvanceTax;
            }
            else
            {
                // Unlike the method above, this fallback adds the tax to RetirementIncome without
                // needing RetirementAdvanceTax from the scan.
                inputData.TaxpayerIncome.RetirementIncome.Tax += (decimal)payout.AdvanceTax;
            }

            if (!_checker.IsStandardTypeForBasicSalary(payout.StandardType))
            {
                if (!_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType))
                {
                    if (_checker.IsStandardTypeForBasisTax(payout.StandardType))
                    {
                        _basisTaxProcessor.ProcessIncomeForBasisTax(payout, exemptValue, inputData.TaxpayerIncome.RetirementIncome);
                    }
                    else
                    {
                        _standardEmploymentProcessor.ApplyStandardRevenueCostHandling(
                            payout,
                            inputData.TaxpayerIncome.RetirementIncome,
                            exemptValue,
                            useOptionalCosts,
                            theoreticalCosts);
                    }
                }
            }
            else
            {
                _standardEmploymentProcessor.ProcessStandardEmployment(
                    inputData,
                    payout,
                    inputData.TaxpayerIncome.RetirementIncome,
                    exemptValue,
                    useOptionalCosts,
                    theoreticalCosts);
            }
        }
    }
}
