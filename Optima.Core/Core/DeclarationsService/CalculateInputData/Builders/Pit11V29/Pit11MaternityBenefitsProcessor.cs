/*
 * Sorts one maternity-benefit payout into the taxpayer's income totals according to its detailed
 * advance-tax exemption type. Revenue goes to a general, under-26 or retirement-age maternity
 * bucket, or entirely to an exempt-revenue bucket when the payout is fully exempt. The advance tax
 * is routed by the scan flags to employment, under-26 employment or retirement income, or else to
 * the matching maternity bucket. Every total is added to rather than assigned, so calls for
 * several payouts accumulate on the same input data.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal class Pit11MaternityBenefitsProcessor : IPit11MaternityBenefitsProcessor
{
    /// <summary>
    /// Used only for retirement-age payouts over the exemption limit, to set the exempt revenue
    /// type from the payout's exemption cause.
    /// </summary>
    private readonly IPit11ExemptProcessor _exemptProcessor;
    
    public Pit11MaternityBenefitsProcessor(IPit11ExemptProcessor exemptProcessor)
    {
        _exemptProcessor = exemptProcessor;
    }

    /// <summary>
    /// Exemption types not listed in the switch leave inputData unchanged.
    /// </summary>
    public void ProcessMaternityBenefit(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, TaxAdvanceExemptionDetailedType exemptionType, Pit11ScanResult scanResults)
    {
        decimal value = payout.Value;
        decimal tax = (decimal)payout.AdvanceTax;
        decimal exemptedAmount = payout.PitExemptedBasicAmount;
        var income = inputData.TaxpayerIncome;

        switch (exemptionType)
        {
            case TaxAdvanceExemptionDetailedType.None:
            case TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption:
                // With None the whole value counts as revenue; with the special case the exempted
                // part is removed first, e.g. value 5000 and exempted amount 2000 add 3000.
                income.MaternityBenefitIncome.Revenue += exemptionType == TaxAdvanceExemptionDetailedType.None 
                ? value 
                : value - exemptedAmount;
                // The first matching flag pair wins, so tax goes to standard employment income
                // even when the under-26 or retirement flags are also set; only when no pair
                // matches does it stay with maternity income.
                if (scanResults.StandardAdvanceTax && scanResults.IsStandardTaxNotZero)
                    income.EmploymentIncome.Tax += tax;
                else if (scanResults.Under26AdvanceTax && scanResults.IsOtherTaxesNotZero)
                    income.EmploymentIncome26Under.Tax += tax;
                else if (scanResults.RetirementAdvanceTax && scanResults.IsOtherTaxesNotZero)
                    income.RetirementIncome.Tax += tax;
                else
                    income.MaternityBenefitIncome.Tax += tax;
                break;

            case TaxAdvanceExemptionDetailedType.Under26WithoutExemption:
            case TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded:
                income.MaternityBenefitIncome26Under.Revenue += 
                    exemptionType == TaxAdvanceExemptionDetailedType.Under26WithoutExemption 
                        ? value 
                        : value - exemptedAmount;
                // The exempted part is recorded as exempt revenue only when the payout's cause is
                // age under 26; for any other cause only the reduced revenue is recorded here.
                if (exemptionType == TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded 
                    && payout.AdvanceTaxExemptionCause == TaxAdvanceExemptionCause.Under26Age)
                {
                    income.ExemptRevenue.Art21Pt148.MaternityBenefits += exemptedAmount;
                }

                // Unlike the general case there is no retirement branch, so under-26 maternity tax
                // never lands in retirement income.
                if (scanResults.StandardAdvanceTax && scanResults.IsStandardTaxNotZero)
                    income.EmploymentIncome.Tax += tax;
                else if (scanResults.Under26AdvanceTax && scanResults.IsOtherTaxesNotZero)
                    income.EmploymentIncome26Under.Tax += tax;
                else
                    income.MaternityBenefitIncome26Under.Tax += tax;
                break;

            // Fully exempt: the whole value is exempt revenue and the payout's advance tax is not
            // added to any total.
            case TaxAdvanceExemptionDetailedType.Under26WithExemption:
                income.ExemptRevenue.Art21Pt148.MaternityBenefits += value;
                break;
        
            case TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption:
            case TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded:
                income.MaternityBenefitIncomeRetirementAge.Revenue += 
                    exemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption 
                        ? value 
                        : value - exemptedAmount;
            
                if (scanResults.StandardAdvanceTax && scanResults.IsStandardTaxNotZero)
                    income.EmploymentIncome.Tax += tax;
                else if (scanResults.RetirementAdvanceTax && scanResults.IsOtherTaxesNotZero)
                    income.RetirementIncome.Tax += tax;
                else
                    income.MaternityBenefitIncomeRetirementAge.Tax += tax;

                // Besides moving the exempted part to exempt revenue, the payout's exemption cause
                // is passed to the exempt processor so the return's exempt revenue type is set.
                if (exemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded)
                {
                    income.ExemptRevenue.Art21Pts152To154.MaternityBenefits += exemptedAmount;
                    _exemptProcessor.SetExemptRevenueType(inputData, payout.AdvanceTaxExemptionCause);
                }
                break;

            case TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption:
                income.ExemptRevenue.Art21Pts152To154.MaternityBenefits += value;
                break;
        }
    }
}
