/*
 * Sorts payout amounts into revenue, cost or exempt buckets and routes a payout's advance tax to a
 * single income category. Both methods change the passed income objects in place and return
 * nothing. ProcessIncomeForBasisTax acts only on two standard payout types. DistributeTax picks
 * its target from the flags in the scan result.
 */
using CDNPlcfg;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Processor for calculating basis tax logic for Pit11
    /// </summary>
    internal class Pit11BasisTaxProcessor : IPit11BasisTaxProcessor
    {
        /// <summary>
        /// Only two standard types change income here; any other type leaves income untouched. For
        /// the _30zl_57zl type, no costs are added on either branch.
        /// </summary>
        public void ProcessIncomeForBasisTax(Pit11PayoutRow payout, decimal value, Kup50WithBaseAndExemptIncome income)
        {
            if (payout.StandardType == StandardowyTypSkladnikaEnum.WynagrodzenieOtrzymaneWczesniejNizPrzedPrzejsciemNaEmeryture)
            {
                income.Revenue += value;
                income.Costs += payout.Costs;
            }
            else if (payout.StandardType == StandardowyTypSkladnikaEnum.WynagrodzenieOtrzymaneWczesnijNizPrzedPrzejsciemNaEmeryture_30zl_57zl)
            {
                // With the proportional method the value counts as revenue; otherwise the whole
                // value counts as exempt income.
                if (payout.PropotionalMethod)
                {
                    income.Revenue += value;
                }
                else
                {
                    income.ExemptIncome += value;
                }
            }
        }

        /// <summary>
        /// Branch order sets priority, and exactly one bucket receives the tax. For example,
        /// Under26AdvanceTax true with IsOtherTaxesNotZero false skips the under-26 branch and
        /// falls through to OtherSourcesIncome.
        /// </summary>
        public void DistributeTax(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, Pit11ScanResult scanResults)
        {
            var tax = payout.AdvanceTax;

            var income = inputData.TaxpayerIncome;
            if (scanResults.StandardAdvanceTax && scanResults.IsStandardTaxNotZero)
            {
                income.EmploymentIncome.Tax += tax;
            }
            else if (!scanResults.Under26AdvanceTax && !scanResults.RetirementAdvanceTax)
            {
                income.OtherSourcesIncome.Tax += tax;
            }
            else if (scanResults.Under26AdvanceTax && scanResults.IsOtherTaxesNotZero)
            {
                income.EmploymentIncome26Under.Tax += tax;
            }
            else if (scanResults.RetirementAdvanceTax && scanResults.IsOtherTaxesNotZero)
            {
                income.RetirementIncome.Tax += tax;
            }
            else
            {
                income.OtherSourcesIncome.Tax += tax;
            }
        }
    }
}
