/*
 * Adds a payout row's amounts into income accumulators. SetKup50Base routes the amount of two
 * child-care standard types into revenue, costs or exempt income. ApplyPayoutType picks which
 * income bucket's Tax receives the row's advance tax by testing flags in a fixed priority order.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using CDNPlcfg;
using DeclarationDetailsModels;
using Pit11Results;
using Pit11.Kup50Base;

namespace Pit11.Kup50BaseSetters
{
   internal class Kup50BaseSetter : IKup50BaseSetter
   {
      public void SetKup50Base(Pit11PayoutRow row, decimal amount, Kup50WithBaseAndExemptIncome income)
      {
         // For the taxable type, both the amount and the row's own Costs are added, and the early
         // return stops the exempt-type branches from running.
         if (row.StandardType == StandardowyTypSkladnikaEnum.ZasilekWychowawczyPodlegajacyOpodatkowaniu)
         {
            income.Revenue += amount;
            income.Costs += row.Costs;
            return;
         }
         // For the exempt type, the proportional method counts the amount as revenue and otherwise
         // as exempt income. Any other standard type leaves income unchanged.
         if (row.StandardType == StandardowyTypSkladnikaEnum.ZasilekWychowawczyZwolnionyZPDOF && row.PropotionalMethod)
            income.Revenue += amount;
         else if (row.StandardType == StandardowyTypSkladnikaEnum.ZasilekWychowawczyZwolnionyZPDOF)
            income.ExemptIncome += amount;
      }

      public void ApplyPayoutType(DeclarationDetailsAdapter details, Pit11PayoutRow row, Pit11Flags flags)
      {
         int advanceTax = row.AdvanceTax;
         TaxpayerIncome income = details.GetTaxpayerIncome();
         // The first matching branch wins. For example, with both the under-26 and the retirement
         // flags set and unexempted tax, the tax goes to EmploymentIncome26Under. With neither
         // exemption flag set, the tax goes to OtherSourcesIncome.
         if (flags.HasCountedPayouts() && flags.HasAdvanceTaxCounted())
            income.EmploymentIncome.Tax += advanceTax;
         else if (!flags.HasUnder26Exemption() && !flags.HasRetirementAgeExemption())
            income.OtherSourcesIncome.Tax += advanceTax;
         else if (flags.HasUnder26Exemption() && flags.HasUnexemptedAdvanceTax())
            income.EmploymentIncome26Under.Tax += advanceTax;
         else if (flags.HasRetirementAgeExemption() && flags.HasUnexemptedAdvanceTax())
            income.RetirementIncome.Tax += advanceTax;
         else
            income.OtherSourcesIncome.Tax += advanceTax;
      }
   }
}
