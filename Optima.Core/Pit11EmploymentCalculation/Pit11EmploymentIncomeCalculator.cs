/*
 * Adds one payout row's contributions, advance tax and revenue to the declaration data reached
 * through inputData.GetInfo(). There are three variants: ApplyPayoutAmounts, ResetPayout and
 * AdjustPayoutAmounts. Apply and Adjust pick where the advance tax goes from the Pit11Flags, then
 * pass the row's revenue to the KUP-50 applier or base setter according to its standard type.
 * Adjust also splits contributions into exempted and remaining parts, and uses the value from
 * CalculateContribution instead of row.Value. Every total grows with +=, so passing the same row
 * twice counts it twice.
 */
using DeclarationDetailsModels;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.Kup50Base;
using Pit11.Kup50Income;
using Pit11.PayoutAdjustments;
using Pit11Handling;
using Pit11Results;

namespace Pit11EmploymentCalculation
{
    /// <summary>
    /// Calculator responsible for handling tax return data related to employment income of individuals under 26.
    /// </summary>
    internal class Pit11EmploymentIncomeCalculator : IPayoutAdjuster
    {
        private readonly IPit11Checker _pit11Checker;
        private readonly IPit11PayoutHandler _payoutHandler;
        private readonly IKup50IncomeApplier _kup50IncomeApplier;
        private readonly IKup50BaseSetter _kup50BaseSetter;

        public Pit11EmploymentIncomeCalculator(IPit11Checker pit11Checker, IPit11PayoutHandler payoutHandler, IKup50IncomeApplier kup50IncomeApplier, IKup50BaseSetter kup50BaseSetter)
        {
            _pit11Checker = pit11Checker;
            _payoutHandler = payoutHandler;
            _kup50IncomeApplier = kup50IncomeApplier;
            _kup50BaseSetter = kup50BaseSetter;
        }

        public void ApplyPayoutAmounts(DeclarationDetailsAdapter inputData, Pit11PayoutRow row,
            Pit11Flags contextState, bool includeKup, decimal kup)
        {
            // When the checker says to skip, the row's pension and health contributions are not
            // added anywhere in this method.
            if (!_pit11Checker.ShouldSkipContributionCalculation(row))
            {
                inputData.GetInfo().Contributions.SocialContributions += row.PensionContribution;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
            }

            // Advance tax goes to general employment income only when all three flags hold.
            // Otherwise it goes to the under-26 section only if the under-26 exemption flag is
            // set. If neither case holds, this method drops the row's advance tax.
            if (contextState.HasCountedPayouts() && contextState.HasSocialBenefitCode() && contextState.HasAdvanceTaxCounted())
            {
                inputData.GetInfo().EmploymentIncome.Tax += (decimal)row.AdvanceTax;

            }
            else if (contextState.HasUnder26Exemption())
            {
                inputData.GetInfo().EmploymentIncome26Under.Tax += (decimal)row.AdvanceTax;
            }

            // The standard type picks the revenue handling: basic salary goes to
            // ApplyKup50Exemption; basis-taxable social contribution types get no revenue
            // handling; basis-tax types go to SetKup50Base; any other type goes to SetSalary. Each
            // path targets the under-26 employment section.
            if (_pit11Checker.IsStandardTypeForBasicSalary(row.StandardType))
            {
                _kup50IncomeApplier.ApplyKup50Exemption(inputData, row, inputData.GetInfo().EmploymentIncome26Under, row.Value, includeKup, kup);
            }
            else if (!_pit11Checker.IsStandardTypeForBasisTaxableSocialContribution(row.StandardType))
            {
                if (_pit11Checker.IsStandardTypeForBasisTax(row.StandardType))
                {
                    _kup50BaseSetter.SetKup50Base(row, row.Value, inputData.GetInfo().EmploymentIncome26Under);
                }
                else
                {
                    _kup50IncomeApplier.SetSalary(row, inputData.GetInfo().EmploymentIncome26Under, row.Value, includeKup, kup);
                }
            }
        }

        public void ResetPayout(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Unlike Apply and Adjust, this path puts pension contributions in the PIT-exempt
            // social bucket rather than ordinary SocialContributions.
            if (!_pit11Checker.ShouldSkipContributionCalculation(row))
            {
                inputData.GetInfo().Contributions.SocialContributionsExemptPIT += row.PensionContribution;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
            }

            _payoutHandler.WritePayoutRow(inputData, row);

            // Only a positive advance tax is added, so a zero or negative amount leaves the
            // under-26 tax total unchanged.
            if (row.AdvanceTax > 0)
            {
                inputData.GetInfo().EmploymentIncome26Under.Tax += (decimal)row.AdvanceTax;
            }
        }

        public void AdjustPayoutAmounts(DeclarationDetailsAdapter inputData, Pit11PayoutRow row,
            Pit11Flags contextState, bool includeKup, decimal kup)
        {
            // This computed value, not row.Value, is the revenue passed to the KUP-50 calls below.
            decimal salaryValue = _payoutHandler.CalculateContribution(row);

            // Only the exempted pension part counts as ordinary social contributions, and the rest
            // goes to the PIT-exempt bucket. For example, pension 300 with 100 exempted adds 100
            // and 200. Both health parts go to the same total, so health 80 with 30 exempted adds
            // 30 + 50 = 80 overall.
            if (!_pit11Checker.ShouldSkipContributionCalculation(row))
            {
                inputData.GetInfo().Contributions.SocialContributions += row.PensionContributionExempted;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContributionExempted;
                inputData.GetInfo().Contributions.SocialContributionsExemptPIT += row.PensionContribution - row.PensionContributionExempted;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution - row.HealthInsuranceContributionExempted;
            }

            // The exempted basic amount is added whether or not the contribution step above was
            // skipped.
            inputData.GetInfo().ExemptRevenue.Art21Pt148.EmploymentAndRelated += row.PitExemptedBasicAmount;

            // Unlike ApplyPayoutAmounts, the fallback here does not check the under-26 exemption
            // flag. When the three flags do not all hold, the advance tax always goes to the
            // under-26 section.
            if (contextState.HasCountedPayouts() && contextState.HasSocialBenefitCode() && contextState.HasAdvanceTaxCounted())
            {
                inputData.GetInfo().EmploymentIncome.Tax += (decimal)row.AdvanceTax;
            }
            else
            {
                inputData.GetInfo().EmploymentIncome26Under.Tax += (decimal)row.AdvanceTax;
            }

            if (_pit11Checker.IsStandardTypeForBasicSalary(row.StandardType))
            {
                _kup50IncomeApplier.ApplyKup50Exemption(inputData, row, inputData.GetInfo().EmploymentIncome26Under, salaryValue, includeKup, kup);
            }
            else if (!_pit11Checker.IsStandardTypeForBasisTaxableSocialContribution(row.StandardType))
            {
                if (_pit11Checker.IsStandardTypeForBasisTax(row.StandardType))
                {
                    _kup50BaseSetter.SetKup50Base(row, salaryValue, inputData.GetInfo().EmploymentIncome26Under);
                }
                else
                {
                    _kup50IncomeApplier.SetSalary(row, inputData.GetInfo().EmploymentIncome26Under, salaryValue, includeKup, kup);
                }
            }
        }
    }
}
