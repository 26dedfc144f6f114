/*
 * Distributes a maternity benefit row into taxpayer income according to its detailed exemption
 * type. The row's value, or its value minus the exempted basic amount, goes to the revenue bucket
 * for the case. The advance tax goes to the Tax of a bucket chosen by flags in priority order.
 * Exempt parts go to the Art21 exempt totals, and for the retirement limit-exceeded case the
 * section marker is set through the payout handler. Any exemption type not listed changes nothing.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using DeclarationDetailsModels;
using Pit11Handling;
using Pit11Results;
using Pit11.PayoutTypes;

namespace Pit11.TaxpayerData
{
   internal class PayoutTypeApplier : IPayoutTypeApplier
   {
      private readonly IPit11PayoutHandler payoutHandler;

      public PayoutTypeApplier(IPit11PayoutHandler handler) => payoutHandler = handler;

      public void ApplyMaternityBenefit(
         DeclarationDetailsAdapter details,
         Pit11PayoutRow row,
         TaxAdvanceExemptionDetailedType exemptionType,
         Pit11Flags flags)
      {
         decimal value = row.Value;
         decimal advanceTax = row.AdvanceTax;
         decimal exemptedAmount = row.PitExemptedBasicAmount;
         var income = details.GetTaxpayerIncome();
         switch (exemptionType)
         {
            case TaxAdvanceExemptionDetailedType.None:
            case TaxAdvanceExemptionDetailedType.SpecialCaseWithExemption:
               // None adds the full value. SpecialCaseWithExemption adds the taxable remainder,
               // for example 1000 - 400 = 600.
               income.MaternityBenefitIncome.Revenue += exemptionType == TaxAdvanceExemptionDetailedType.None ? value : value - exemptedAmount;
               // The first matching flag test takes the tax, and the maternity bucket gets it only
               // when no other test matches.
               if (flags.HasCountedPayouts() && flags.HasAdvanceTaxCounted())
                  income.EmploymentIncome.Tax += advanceTax;
               else if (flags.HasUnder26Exemption() && flags.HasUnexemptedAdvanceTax())
                  income.EmploymentIncome26Under.Tax += advanceTax;
               else if (flags.HasRetirementAgeExemption() && flags.HasUnexemptedAdvanceTax())
                  income.RetirementIncome.Tax += advanceTax;
               else
                  income.MaternityBenefitIncome.Tax += advanceTax;
               break;
            case TaxAdvanceExemptionDetailedType.Under26WithoutExemption:
            case TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded:
               income.MaternityBenefitIncome26Under.Revenue += exemptionType == TaxAdvanceExemptionDetailedType.Under26WithoutExemption ? value : value - exemptedAmount;
               // The exempted part is recorded as under-26 exempt revenue only when the cause is
               // Under26Age.
               if (exemptionType == TaxAdvanceExemptionDetailedType.Under26ExemptionLimitExceeded && row.AdvanceTaxExemptionCause == TaxAdvanceExemptionCause.Under26Age)
                  income.ExemptRevenue.Art21Pt148.MaternityBenefits += exemptedAmount;
               // This case has no retirement branch, so retirement flags never redirect the tax
               // here.
               if (flags.HasCountedPayouts() && flags.HasAdvanceTaxCounted())
                  income.EmploymentIncome.Tax += advanceTax;
               else if (flags.HasUnder26Exemption() && flags.HasUnexemptedAdvanceTax())
                  income.EmploymentIncome26Under.Tax += advanceTax;
               else
                  income.MaternityBenefitIncome26Under.Tax += advanceTax;
               break;
            case TaxAdvanceExemptionDetailedType.Under26WithExemption:
               // The whole value is exempt, and the row's advance tax is not recorded in any
               // bucket.
               income.ExemptRevenue.Art21Pt148.MaternityBenefits += value;
               break;
            case TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption:
            case TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded:
               income.MaternityBenefitIncomeRetirementAge.Revenue += exemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeWithoutExemption ? value : value - exemptedAmount;
               if (flags.HasCountedPayouts() && flags.HasAdvanceTaxCounted())
                  income.EmploymentIncome.Tax += advanceTax;
               else if (flags.HasRetirementAgeExemption() && flags.HasUnexemptedAdvanceTax())
                  income.RetirementIncome.Tax += advanceTax;
               else
                  income.MaternityBenefitIncomeRetirementAge.Tax += advanceTax;
               // Only the limit-exceeded case records the exempted part and sets the section
               // marker. Causes that MarkExemptRevenueType does not handle leave no marker.
               if (exemptionType == TaxAdvanceExemptionDetailedType.RetirementAgeExemptionLimitExceeded)
               {
                  income.ExemptRevenue.Art21Pts152To154.MaternityBenefits += exemptedAmount;
                  payoutHandler.MarkExemptRevenueType(details, row.AdvanceTaxExemptionCause);
               }
               break;
            case TaxAdvanceExemptionDetailedType.RetirementAgeWithExemption:
               // The whole value is exempt, and the advance tax is not recorded.
               income.ExemptRevenue.Art21Pts152To154.MaternityBenefits += value;
               break;
         }
      }
   }
}
