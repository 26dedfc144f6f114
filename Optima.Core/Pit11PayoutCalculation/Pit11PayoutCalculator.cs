/*
 * Adds one payout row's amounts into the PIT-11 totals held by a DeclarationDetailsAdapter, with
 * one method for each exemption situation. SaveExemptionDetail and FillExemptedDeclarationSummary
 * first load the employee's exemption cause for the row's declaration month and store it on the
 * adapter. They then split pension and health contributions between regular and exempt buckets and
 * write the summary row. FillDeclarationSummaryV2 and FillExemptedDeclarationSummary use the
 * Pit11Flags from Pit11PayoutAnalyzer to choose employment or retirement tax. They then route
 * revenue and costs by the row's standard component type to the Kup50 helpers. Every amount is
 * added with +=, so totals grow across calls and a row passed twice counts twice.
 */
using System.Threading.Tasks;
using DeclarationDetailsModels;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.Exemptions;
using Pit11.Kup50Base;
using Pit11.Kup50Income;
using Pit11Handling;
using Pit11Results;

namespace Pit11PayoutCalculation
{
    internal class Pit11PayoutCalculator : IExemptionService
    {
        private readonly Optima.Core.DeclarationsService.CalculateInputData.Helpers.ITaxpayerDataHelper _taxpayerDataHelper;
        private readonly Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29.IPit11Checker _pit11Checker;
        private readonly IPit11PayoutHandler _taxExemptionProcessor;
        private readonly IKup50IncomeApplier _costsCalculator;
        private readonly IKup50BaseSetter _revenueFromCostsCalculator;

        public Pit11PayoutCalculator(
            ITaxpayerDataHelper taxpayerDataHelper,
            Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29.IPit11Checker pit11Checker,
            IPit11PayoutHandler taxExemptionProcessor,
            IKup50IncomeApplier costsCalculator,
            IKup50BaseSetter revenueFromCostsCalculator)
        {
            _taxpayerDataHelper = taxpayerDataHelper;
            _pit11Checker = pit11Checker;
            _taxExemptionProcessor = taxExemptionProcessor;
            _costsCalculator = costsCalculator;
            _revenueFromCostsCalculator = revenueFromCostsCalculator;
        }

        public async Task SaveExemptionDetail(DeclarationDetailsAdapter inputData, Pit11PayoutRow payout, TaxAdvanceExemptionDetailedType advanceExemptionType, int employeeId)
        {
            // The cause is looked up by employeeId plus the row's DeclarationYear and
            // DeclarationMonth, not by its payout date.
            var taxExemptionCause = await _taxpayerDataHelper.GetPitExemption(employeeId, payout.DeclarationYear, payout.DeclarationMonth);

            _taxExemptionProcessor.AssignTaxpayersTaxExemptionCauseForEmployee(inputData, taxExemptionCause);

            // When the checker says to skip, no pension or health amount from this row is added.
            if (_pit11Checker.ShouldSkipContributionCalculation(payout) == false)
            {
                // Full exemption sends the whole pension contribution to
                // SocialContributionsExemptPIT. Otherwise PensionContribution 500 with
                // PensionContributionExempted 200 adds 300 there and 200 to
                // SocialContributionsOdl.
                if (payout.AdvanceTaxExempted == TaxAdvanceExemptionType.FullExemption)
                {
                    inputData.GetPit11Data().Contributions.SocialContributionsExemptPIT += payout.PensionContribution;
                }
                else
                {
                    inputData.GetPit11Data().Contributions.SocialContributionsExemptPIT += (payout.PensionContribution - payout.PensionContributionExempted);
                    inputData.GetPit11Data().Contributions.SocialContributionsOdl += payout.PensionContributionExempted;
                }

                inputData.GetPit11Data().ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            }

            _taxExemptionProcessor.WriteSummaryRow(inputData, payout);

            // PitExemptedBasicAmount is subtracted only in the non-abroad branch below.
            var advanceExempted = payout.PitExemptedBasicAmount;

            // An abroad payout whose standard type is not the basis-tax type matches neither
            // branch, so its revenue, costs and tax are not added here.
            if (  advanceExemptionType == TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption
               && payout.PayrollForAbroad == true
               && _pit11Checker.IsStandardTypeForBasisTax((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == true)
            {
                // Both targets get Value minus Revenue50DeductibleExpenses; for example, Value
                // 1000 with 300 gives 700, as revenue for the proportional method or standard type
                // 17, otherwise as exempt income.
                if (payout.PropotionalMethod == true || payout.StandardType == (CDNPlcfg.StandardowyTypSkladnikaEnum)17)
                {
                    inputData.GetPit11Data().EmploymentIncome.Revenue += (payout.Value - payout.Revenue50DeductibleExpenses);
                }
                else
                {
                    inputData.GetPit11Data().EmploymentIncome.ExemptIncome += (payout.Value - payout.Revenue50DeductibleExpenses);
                }

                inputData.GetPit11Data().EmploymentIncome.Costs += payout.Costs;
                inputData.GetPit11Data().EmploymentIncome.Tax += payout.AdvanceTax;
            }
            else if (payout.PayrollForAbroad == false && advanceExemptionType == TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption)
            {
                // For example, Value 5000, PitExemptedBasicAmount 2000 and
                // Revenue50DeductibleExpenses 1000 add 2000 to Revenue and 1000 to RevenueKup50.
                // Costs are split the same way between Costs and CostsKup50.
                inputData.GetPit11Data().EmploymentIncome.Revenue += ((payout.Value - advanceExempted) - payout.Revenue50DeductibleExpenses);
                inputData.GetPit11Data().EmploymentIncome.Costs += (payout.Costs - payout.Costs50DeductibleExpenses);
                inputData.GetPit11Data().EmploymentIncome.Tax += payout.AdvanceTax;
                inputData.GetPit11Data().EmploymentIncome.RevenueKup50 += payout.Revenue50DeductibleExpenses;
                inputData.GetPit11Data().EmploymentIncome.CostsKup50 += payout.Costs50DeductibleExpenses;
            }

            // This check is separate from the branches above and needs RetirementAgeWithExemption,
            // so a SpecialCaseWithExemption row never reaches it.
            if (advanceExemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption
               && (payout.AdvanceTaxExemptionCause == TaxAdvanceExemptionCause.RetireeWithoutPension)
               && payout.AdvanceTax > 0)
            {
                inputData.GetPit11Data().RetirementIncome.Tax += payout.AdvanceTax;
            }
        }

        /// <summary>
        /// Unlike the exempted paths, the whole pension contribution goes to SocialContributions
        /// here, with no exempt split.
        /// </summary>
        public void FillDeclarationSummaryV2(DeclarationDetailsAdapter inputData, Pit11PayoutRow payout, Pit11Flags flags, bool useOptionalCosts, decimal theoreticalCosts)
        {
            if (_pit11Checker.ShouldSkipContributionCalculation(payout) == false)
            {
                inputData.GetPit11Data().Contributions.SocialContributions += payout.PensionContribution;
                inputData.GetPit11Data().ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            }

            // Tax goes to employment income only when all three flags are true; failing that, to
            // retirement income if the retirement flag is set; otherwise this row's tax is not
            // added.
            if (flags.HasCountedPayouts() == true && flags.HasSocialBenefitCode() == true && flags.HasAdvanceTaxCounted() == true)
            {
                inputData.GetPit11Data().EmploymentIncome.Tax += payout.AdvanceTax;
            }
            else if (flags.HasRetirementAgeExemption() == true)
            {
                inputData.GetPit11Data().RetirementIncome.Tax += payout.AdvanceTax;
            }

            // Basic salary rows go to ApplyKup50Exemption. Taxable-social-contribution basis rows
            // add nothing. Basis-tax rows set the Kup50 base. All others get revenue and costs,
            // always using the full payout.Value and RetirementIncome as the target.
            if (_pit11Checker.IsStandardTypeForBasicSalary((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == false)
            {
                if (_pit11Checker.IsStandardTypeForBasisTaxableSocialContribution((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == false)
                {
                    if (_pit11Checker.IsStandardTypeForBasisTax((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == true)
                    {
                        _revenueFromCostsCalculator.SetKup50Base(payout, payout.Value, inputData.GetPit11Data().RetirementIncome);
                    }
                    else
                    {
                        _costsCalculator.CalculateRevenueAndCosts(payout, inputData.GetPit11Data().RetirementIncome, payout.Value, useOptionalCosts, theoreticalCosts);
                    }
                }
            }
            else
            {
                _costsCalculator.ApplyKup50Exemption(inputData, payout, inputData.GetPit11Data().RetirementIncome, payout.Value, useOptionalCosts, theoreticalCosts);
            }
        }

        public async Task FillExemptedDeclarationSummary(DeclarationDetailsAdapter inputData, Pit11PayoutRow payout, int employeeId, Pit11Flags scanResult, bool useOptionalCosts, decimal theoreticalCosts)
        {
            var taxExemptionCause = await _taxpayerDataHelper.GetPitExemption(employeeId, payout.DeclarationYear, payout.DeclarationMonth);

            _taxExemptionProcessor.AssignTaxpayersTaxExemptionCauseForEmployee(inputData, taxExemptionCause);

            // The value returned here replaces payout.Value in the revenue and cost routing at the
            // end of this method.
            var changedValue = _taxExemptionProcessor.CalculateContribution(payout);

            if (_pit11Checker.ShouldSkipContributionCalculation(payout) == false)
            {
                var contributions = inputData.GetPit11Data().Contributions;
                var exemptRevenue = inputData.GetPit11Data().ExemptRevenue;

                // Exempted parts go to the regular buckets and the remainders to the exempt ones;
                // for example, pension 500 with 200 exempted adds 200 to SocialContributions and
                // 300 to SocialContributionsExemptPIT. Both health parts go to
                // HealthContributions, so their sum equals HealthInsuranceContribution.
                contributions.SocialContributions += payout.PensionContributionExempted;
                exemptRevenue.HealthContributions += payout.HealthInsuranceContributionExempted;
                contributions.SocialContributionsExemptPIT += (payout.PensionContribution - payout.PensionContributionExempted);
                exemptRevenue.HealthContributions += (payout.HealthInsuranceContribution - payout.HealthInsuranceContributionExempted);
            }

            _taxExemptionProcessor.WriteSummaryRow(inputData, payout);

            bool countsAsEmployment = scanResult.HasCountedPayouts() == true
                && scanResult.HasSocialBenefitCode() == true
                && scanResult.HasAdvanceTaxCounted() == true;

            // Unlike FillDeclarationSummaryV2, there is no retirement-flag check here, so tax that
            // is not employment tax always lands in retirement income.
            if (countsAsEmployment)
            {
                inputData.GetPit11Data().EmploymentIncome.Tax += payout.AdvanceTax;
            }
            else
            {
                inputData.GetPit11Data().RetirementIncome.Tax += payout.AdvanceTax;
            }

            var retirementIncome = inputData.GetPit11Data().RetirementIncome;

            // The routing matches FillDeclarationSummaryV2 but passes changedValue instead of
            // payout.Value.
            if (_pit11Checker.IsStandardTypeForBasicSalary((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == true)
            {
                _costsCalculator.ApplyKup50Exemption(inputData, payout, retirementIncome, changedValue, useOptionalCosts, theoreticalCosts);
            }
            else if (_pit11Checker.IsStandardTypeForBasisTaxableSocialContribution((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == false)
            {
                if (_pit11Checker.IsStandardTypeForBasisTax((CDNPlcfg.StandardowyTypSkladnikaEnum)payout.StandardType) == true)
                {
                    _revenueFromCostsCalculator.SetKup50Base(payout, changedValue, retirementIncome);
                }
                else
                {
                    _costsCalculator.CalculateRevenueAndCosts(payout, retirementIncome, changedValue, useOptionalCosts, theoreticalCosts);
                }
            }
        }
    }
}
