/*
 * Accumulates a payout's exempt and non-exempt amounts into the taxpayer income of a Pit11 input
 * object, changing it in place. Classification of a payout's standard type comes from the injected
 * checker. Revenue and cost handling is handed to the standard-employment and basis-tax
 * processors. The exempt-revenue methods add to running sums, so calling one twice for the same
 * payout counts it twice.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Processor for Pit11 exempt income calculations and logic
    /// </summary>
    internal class Pit11ExemptProcessor : IPit11ExemptProcessor
    {
        /// <summary>
        /// Decides standard-type categories and whether contributions are skipped; every branch
        /// below depends on its answers.
        /// </summary>
        private readonly IPit11Checker _checker;
        private readonly IPit11StandardEmploymentProcessor _standardEmploymentProcessor;
        private readonly IPit11BasisTaxProcessor _basisTaxProcessor;

        public Pit11ExemptProcessor(
            IPit11Checker checker,
            IPit11StandardEmploymentProcessor standardEmploymentProcessor,
            IPit11BasisTaxProcessor basisTaxProcessor)
        {
            _checker = checker;
            _standardEmploymentProcessor = standardEmploymentProcessor;
            _basisTaxProcessor = basisTaxProcessor;
        }

        /// <summary>
        /// Sets only the flag matching the cause and never clears flags set by earlier calls; any
        /// other cause changes nothing.
        /// </summary>
        public void SetExemptRevenueType(Pit11TaxReturnInputData inputData, TaxAdvanceExemptionCause advanceTaxExemptionCause)
        {
            switch (advanceTaxExemptionCause)
            {
                case TaxAdvanceExemptionCause.ReturningToCountry:
                    inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section152 = 1;
                    break;
                case TaxAdvanceExemptionCause.HavingFourChildren:
                    inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section153 = 1;
                    break;
                case TaxAdvanceExemptionCause.RetireeWithoutPension:
                    inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section154 = 1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A payout that is not for abroad always adds its full Value. An abroad payout of a basis
        /// type adds PitExemptedBasicAmount when that is nonzero. Otherwise it adds Value only when
        /// AdvanceTaxExempted is zero. Example: abroad, basis type, PitExemptedBasicAmount 0,
        /// AdvanceTaxExempted 40 leaves the sum unchanged.
        /// </summary>
        public void AddToExemptRevenue_Art21Pt148(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
        {
            var sum = inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.EmploymentAndRelated;
            if (payout.PayrollForAbroad)
            {
                if (_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType) ||
                    _checker.IsStandardTypeForBasisTax(payout.StandardType))
                {
                    if (payout.PitExemptedBasicAmount != 0)
                    {
                        sum += payout.PitExemptedBasicAmount;
                    }
                    else if (payout.AdvanceTaxExempted == 0)
                    {
                        sum += payout.Value;
                    }
                }
                else
                {
                    sum += payout.Value;
                }
            }
            else
            {
                sum += payout.Value;
            }

            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.EmploymentAndRelated = sum;
        }

        /// <summary>
        /// Only abroad payouts of the basis-taxable-social-contribution type are filtered. Every
        /// other payout adds PitExemptedBasicAmount with no condition.
        /// </summary>
        public void AddToExemptRevenue_Art21Pts152To154(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
        {
            var sum = inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.EmploymentAndRelated;
            if (payout.PayrollForAbroad && _checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType))
            {
                if (payout.PitExemptedBasicAmount != 0 || payout.AdvanceTaxExempted == 0)
                {
                    sum += payout.PitExemptedBasicAmount;
                }
            }
            else
            {
                sum += payout.PitExemptedBasicAmount;
            }

            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.EmploymentAndRelated = sum;
        }

        /// <summary>
        /// Returns the part of the payout left after the exempt basic amount. Example: Value 5000
        /// and PitExemptedBasicAmount 3000 give 2000. An abroad payout of a basis tax type keeps
        /// the full 5000.
        /// </summary>
        public decimal CalculateExemptValue(Pit11PayoutRow payout)
        {
            decimal value;
            if (payout.PayrollForAbroad && _checker.IsStandardTypeForBasisTax(payout.StandardType))
            {
                value = payout.Value;
            }
            else
            {
                value = payout.Value - payout.PitExemptedBasicAmount;
            }
            return value;
        }

        /// <summary>
        /// Contributions are added unless the checker says to skip them. Advance tax always goes to
        /// EmploymentIncome. Revenue then follows the standard type, with basic salary checked
        /// first.
        /// </summary>
        public void ProcessNoExemption(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, bool useOptionalCosts, decimal theoreticalCosts)
        {
            if (!_checker.ShouldSkipContributionCalculation(payout))
            {
                inputData.TaxpayerIncome.Contributions.SocialContributionsOdl += payout.PensionContribution;
                inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            }

            inputData.TaxpayerIncome.EmploymentIncome.Tax += payout.AdvanceTax;

            if (!_checker.IsStandardTypeForBasicSalary(payout.StandardType))
            {
                // Basis-taxable-social-contribution types add no revenue or costs in this method;
                // only their contributions and tax above are recorded.
                if (!_checker.IsStandardTypeForBasisTaxableSocialContribution(payout.StandardType))
                {
                    if (!_checker.IsStandardTypeForBasisTax(payout.StandardType))
                    {
                        _standardEmploymentProcessor.ApplyStandardRevenueCostHandling(payout, inputData.TaxpayerIncome.EmploymentIncome, payout.Value, useOptionalCosts, theoreticalCosts);
                    }
                    else
                    {
                        _basisTaxProcessor.ProcessIncomeForBasisTax(payout, payout.Value, inputData.TaxpayerIncome.EmploymentIncome);
                    }
                }
            }
            else
            {
                _standardEmploymentProcessor.ProcessStandardEmployment(inputData, payout, inputData.TaxpayerIncome.EmploymentIncome, payout.Value, useOptionalCosts, theoreticalCosts);
            }
        }
    }
}
