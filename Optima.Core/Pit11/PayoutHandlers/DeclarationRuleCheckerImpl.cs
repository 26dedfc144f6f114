/*
 * Writes one payout row's amounts into the taxpayer income totals held by the declaration adapter.
 * Each writer reads the current total into a local, adds the row's share, and writes it back. The
 * checker classifies the row's standard type, and that classification decides which amount is
 * added and whether kup50 handling goes to the income applier or to the base setter.
 * MarkExemptRevenueType sets a section marker for a given exemption cause.
 */
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using DeclarationDetailsModels;
using Pit11Handling;
using Pit11.Kup50Income;
using Pit11.Kup50Base;

namespace Pit11.PayoutHandlers
{
   internal class DeclarationRuleCheckerImpl : IPit11PayoutHandler
   {
      private readonly IPit11Checker checker;
      private readonly IKup50IncomeApplier kup50IncomeApplier;
      private readonly IKup50BaseSetter kup50BaseSetter;

      public DeclarationRuleCheckerImpl(
         IPit11Checker pit11Checker,
         IKup50IncomeApplier incomeApplier,
         IKup50BaseSetter baseSetter)
      {
         checker = pit11Checker;
         kup50IncomeApplier = incomeApplier;
         kup50BaseSetter = baseSetter;
      }

      /// <summary>
      /// Sets the marker for the matching section to 1. Other causes leave all markers unchanged,
      /// and repeated calls have the same effect as one.
      /// </summary>
      public void MarkExemptRevenueType(
         DeclarationDetailsAdapter details,
         TaxAdvanceExemptionCause cause)
      {
         switch (cause)
         {
            case TaxAdvanceExemptionCause.ReturningToCountry:
               details.GetTaxpayerIncome().ExemptRevenue.ExemptRevenueType.Section152 = 1M;
               break;
            case TaxAdvanceExemptionCause.HavingFourChildren:
               details.GetTaxpayerIncome().ExemptRevenue.ExemptRevenueType.Section153 = 1M;
               break;
            case TaxAdvanceExemptionCause.RetireeWithoutPension:
               details.GetTaxpayerIncome().ExemptRevenue.ExemptRevenueType.Section154 = 1M;
               break;
         }
      }

      public void WritePayoutRow(
         DeclarationDetailsAdapter details,
         Pit11PayoutRow row)
      {
         decimal exemptAmount = details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148.EmploymentAndRelated;
         // For abroad payroll, a basis-type row with a nonzero exempted basic amount adds only
         // that amount. A basis-type row with a zero exempted amount adds the full Value only when
         // AdvanceTaxExempted is No, and otherwise adds nothing. Non-basis rows add Value.
         // Example: abroad, basis type, Value 1000, exempted 300 gives +300.
         if (row.PayrollForAbroad)
         {
            bool isBasisType = checker.IsStandardTypeForBasisTaxableSocialContribution(row.StandardType) || checker.IsStandardTypeForBasisTax(row.StandardType);
            if (isBasisType && row.PitExemptedBasicAmount != 0M)
               exemptAmount += row.PitExemptedBasicAmount;
            else if (isBasisType && row.AdvanceTaxExempted == YesNo.No)
               exemptAmount += row.Value;
            else if (!isBasisType)
               exemptAmount += row.Value;
         }
         else
            exemptAmount += row.Value;
         // The sum lives in a local variable, so without this write-back the row would not be
         // recorded.
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pt148.EmploymentAndRelated = exemptAmount;
      }

      public void WriteSummaryRow(
         DeclarationDetailsAdapter details,
         Pit11PayoutRow row)
      {
         decimal exemptAmount = details.GetTaxpayerIncome().ExemptRevenue.Art21Pts152To154.EmploymentAndRelated;
         // Every branch adds PitExemptedBasicAmount. The only abroad taxable-basis rows skipped
         // are those whose exempted amount is zero anyway, so the total grows by
         // PitExemptedBasicAmount.
         if (row.PayrollForAbroad)
         {
            if (checker.IsStandardTypeForBasisTaxableSocialContribution(row.StandardType)
                && (row.PitExemptedBasicAmount != 0M || row.AdvanceTaxExempted == YesNo.No))
               exemptAmount += row.PitExemptedBasicAmount;
            else if (!checker.IsStandardTypeForBasisTaxableSocialContribution(row.StandardType))
               exemptAmount += row.PitExemptedBasicAmount;
         }
         else
            exemptAmount += row.PitExemptedBasicAmount;
         details.GetTaxpayerIncome().ExemptRevenue.Art21Pts152To154.EmploymentAndRelated = exemptAmount;
      }

      /// <summary>
      /// Example: Value 1000 with exempted 300 gives 700. An abroad row of a basis-tax type returns
      /// the full 1000. Only the basis-tax set is checked here, not the taxable-contribution set.
      /// </summary>
      public decimal CalculateContribution(Pit11PayoutRow row) => row.PayrollForAbroad && checker.IsStandardTypeForBasisTax(row.StandardType) ?
            row.Value :
            row.Value - row.PitExemptedBasicAmount;

      public void WriteTaxAmounts(
         DeclarationDetailsAdapter details,
         Pit11PayoutRow row,
         bool applyExemption,
         decimal remainingLimit)
      {
         // Contributions are skipped when the checker says so, but advance tax is still added to
         // EmploymentIncome.Tax for every row.
         if (!checker.ShouldSkipContributionCalculation(row))
         {
            details.GetTaxpayerIncome().Contributions.SocialContributionsOdl += row.PensionContribution;
            details.GetTaxpayerIncome().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
         }
         details.GetTaxpayerIncome().EmploymentIncome.Tax += row.AdvanceTax;
         // Basic salary types go to the kup50 exemption. Taxable-contribution basis types get no
         // kup50 handling at all. Basis-tax types go to the base setter, and every other type goes
         // to kup50 income.
         if (checker.IsStandardTypeForBasicSalary(row.StandardType))
            kup50IncomeApplier.ApplyKup50Exemption(details, row, details.GetTaxpayerIncome().EmploymentIncome, row.Value, applyExemption, remainingLimit);
         else if (!checker.IsStandardTypeForBasisTaxableSocialContribution(row.StandardType))
         {
            if (checker.IsStandardTypeForBasisTax(row.StandardType))
               kup50BaseSetter.SetKup50Base(row, row.Value, details.GetTaxpayerIncome().EmploymentIncome);
            else
               kup50IncomeApplier.ApplyKup50Income(row, details.GetTaxpayerIncome().EmploymentIncome, row.Value, applyExemption, remainingLimit);
         }
      }
   }
}
