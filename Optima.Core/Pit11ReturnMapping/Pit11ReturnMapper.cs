/*
 * Moves a PIT-11 payout row's amounts into the matching sections of the declaration data reached
 * through inputData.GetInfo(). Each public method first tests whether the row's standard type
 * belongs to one family through an extension method, and returns false without touching the data
 * if it does not. It then compares the type with specific constants, adds the row's amounts to one
 * section with +=, and returns true. A type that passes the family test but matches none of the
 * constants also returns false with nothing added. The methods share no state apart from the
 * adapter passed in, so repeated rows accumulate.
 */
using DeclarationDetailsModels;
using Optima.Core.DeclarationsService.Constants;
using Optima.Core.DeclarationsService.Extensions;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.RowChecks;

namespace Pit11ReturnMapping
{
    /// <summary>
    /// Transfers PIT-11 payout rows to the tax return data, according to the standard type of the row.
    /// </summary>
    internal class Pit11ReturnMapper : IPayoutRowChecks
    {
        /// <summary>
        /// Handles tax return data related to social taxes (including exceptions for individuals under 26).
        /// </summary>
        public bool SettedSocialContributionUnder26Age(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Family guard: rows outside the under-26 social tax family leave the data untouched.
            if (!row.StandardType.IsSocialTaxUnder26AgeType())
                return false;

            // Exempt under-26 pension contributions (employment and contract) go to the PIT-exempt
            // bucket, while the type below goes to the ordinary social contributions total.
            if (row.StandardType == Pit11StandardTypes.SocialTaxExemptUnder26 || row.StandardType == Pit11StandardTypes.SocialTaxExemptUnder26ForContract)
            {
                inputData.GetInfo().Contributions.SocialContributionsExemptPIT += row.PensionContribution;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.SocialTaxUnder26)
            {
                inputData.GetInfo().Contributions.SocialContributions += row.PensionContribution;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
                return true;
            }
            // An under-26 social family type matching none of the three constants falls through
            // here with nothing added.
            return false;
        }

        /// <summary>
        /// Handles tax return data related to contract income.
        /// </summary>
        public bool HasForeignTax(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Only contract-family types go further; all other types return false here.
            if (!row.StandardType.IsContractType())
                return false;

            // The Art21Pt148 contract exemption records only the row value as exempt revenue. Its
            // costs and advance tax are ignored.
            if (row.StandardType == Pit11StandardTypes.ContractExemptArt21Pt148)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pt148.ContractAgreements += row.Value;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ContractIncome)
            {
                // Ordinary contract income goes to the Income field, while the under-26 branch
                // below writes Revenue. Each branch adds costs and advance tax to its own section.
                inputData.GetInfo().ContractIncome.Income += row.Value;
                inputData.GetInfo().ContractIncome.Costs += row.Costs;
                inputData.GetInfo().ContractIncome.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ContractIncome26Under)
            {
                inputData.GetInfo().ContractIncome26Under.Revenue += row.Value;
                inputData.GetInfo().ContractIncome26Under.Costs += row.Costs;
                inputData.GetInfo().ContractIncome26Under.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles tax return data related to employment income.
        /// </summary>
        public bool IsExempt(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Only employment-income-family types go further; all other types return false here.
            if (!row.StandardType.IsEmploymentIncomeType())
                return false;

            if (row.StandardType == Pit11StandardTypes.EmploymentExemptArt21Pt148)
            {
                // Exempt employment records only the value. Costs and advance tax on such a row
                // are not added.
                inputData.GetInfo().ExemptRevenue.Art21Pt148.EmploymentAndRelated += row.Value;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.EmploymentIncome26Under)
            {
                inputData.GetInfo().EmploymentIncome26Under.Revenue += row.Value;
                inputData.GetInfo().EmploymentIncome26Under.Costs += row.Costs;
                inputData.GetInfo().EmploymentIncome26Under.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.EmploymentIncome26UnderKup50)
            {
                // The KUP-50 variant keeps revenue and costs in separate Kup50 fields. Its advance
                // tax still goes to the same under-26 Tax total as the branch above.
                inputData.GetInfo().EmploymentIncome26Under.RevenueKup50 += row.Value;
                inputData.GetInfo().EmploymentIncome26Under.CostsKup50 += row.Costs;
                inputData.GetInfo().EmploymentIncome26Under.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles tax return data related to retirement income.
        /// </summary>
        public bool IsTaxable(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // The retirement family also covers contract income at retirement age, which has its
            // own section below.
            if (!row.StandardType.IsRetirementType())
                return false;

            if (row.StandardType == Pit11StandardTypes.RetirementIncome)
            {
                inputData.GetInfo().RetirementIncome.Revenue += row.Value;
                inputData.GetInfo().RetirementIncome.Costs += row.Costs;
                inputData.GetInfo().RetirementIncome.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.RetirementIncomeKup50)
            {
                // As with employment, KUP-50 revenue and costs are kept apart, but both retirement
                // branches add to one Tax total.
                inputData.GetInfo().RetirementIncome.RevenueKup50 += row.Value;
                inputData.GetInfo().RetirementIncome.CostsKup50 += row.Costs;
                inputData.GetInfo().RetirementIncome.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ContractIncomeRetirementAge)
            {
                inputData.GetInfo().ContractIncomeRetirementAge.Revenue += row.Value;
                inputData.GetInfo().ContractIncomeRetirementAge.Costs += row.Costs;
                inputData.GetInfo().ContractIncomeRetirementAge.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles tax return data related to maternity benefit income.
        /// </summary>
        public bool HasExemptIncome(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // No maternity branch records costs. The three taxable variants add revenue and tax to
            // their own sections, and the exempt variant adds only the value.
            if (!row.StandardType.IsMaternityBenefitType())
                return false;

            if (row.StandardType == Pit11StandardTypes.MaternityBenefitIncome)
            {
                inputData.GetInfo().MaternityBenefitIncome.Revenue += row.Value;
                inputData.GetInfo().MaternityBenefitIncome.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.MaternityBenefitIncome26Under)
            {
                inputData.GetInfo().MaternityBenefitIncome26Under.Revenue += row.Value;
                inputData.GetInfo().MaternityBenefitIncome26Under.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.MaternityBenefitIncomeRetirementAge)
            {
                inputData.GetInfo().MaternityBenefitIncomeRetirementAge.Revenue += row.Value;
                inputData.GetInfo().MaternityBenefitIncomeRetirementAge.Tax += (decimal)row.AdvanceTax;

                return true;
            }

            if (row.StandardType == Pit11StandardTypes.MaternityBenefitExemptArt21Pt148)
            {
                // Exempt maternity benefits record only the value. Advance tax on such a row is
                // dropped.
                inputData.GetInfo().ExemptRevenue.Art21Pt148.MaternityBenefits += row.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles tax return data related to Art21Pts152To154 exempted revenue objects.
        /// </summary>
        public bool IsCompanyPayout(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Nine constants cover the employment, contract and maternity categories, each with
            // section 152, 153 or 154. A matching row adds its value to its category total and
            // sets that section flag to 1m.
            if (!row.StandardType.IsArt21Pts152To154Type())
                return false;

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Employment153)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.EmploymentAndRelated += row.Value;
                // The flag is assigned, not added to, so repeated rows keep it at 1, and no branch
                // resets a flag set by an earlier row. For example, an Employment153 row of 500
                // followed by a Contract152 row of 200 adds 500 and 200 to the two category totals
                // and leaves both Section153 and Section152 at 1.
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section153 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Employment152)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.EmploymentAndRelated += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section152 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Employment154)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.EmploymentAndRelated += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section154 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Contract153)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.ContractAgreements += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section153 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Contract154)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.ContractAgreements += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section154 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Contract152)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.ContractAgreements += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section152 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Maternity153)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.MaternityBenefits += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section153 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Maternity154)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.MaternityBenefits += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section154 = 1m;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Maternity152)
            {
                inputData.GetInfo().ExemptRevenue.Art21Pts152To154.MaternityBenefits += row.Value;
                inputData.GetInfo().ExemptRevenue.ExemptRevenueType.Section152 = 1m;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles tax return data related to social taxes.
        /// </summary>
        public bool SetedSocialContribution(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Only standard social tax types go further; other types return false here.
            if (!row.StandardType.IsSocialTaxStandardType())
                return false;

            if (row.StandardType == Pit11StandardTypes.SocialTaxStandardOther)
            {
                // The Other type counts as ordinary social contributions, and the ExemptPIT type
                // below goes to the PIT-exempt bucket. Health contributions go to the same
                // exempt-revenue total in both cases.
                inputData.GetInfo().Contributions.SocialContributions += row.PensionContribution;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.SocialTaxExemptPIT)
            {
                inputData.GetInfo().Contributions.SocialContributionsExemptPIT += row.PensionContribution;
                inputData.GetInfo().ExemptRevenue.HealthContributions += row.HealthInsuranceContribution;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles tax return data related to exempted income cases
        /// (employment, employment of individuals under 26, retirement).
        /// </summary>
        public bool IsZeroTax(DeclarationDetailsAdapter inputData, Pit11PayoutRow row)
        {
            // Each exempt income type adds only the row value to the ExemptIncome field of
            // employment, under-26 employment or retirement income. Costs and advance tax are
            // ignored.
            if (!row.StandardType.IsExemptIncomeType())
                return false;

            if (row.StandardType == Pit11StandardTypes.ExemptIncomeEmployment)
            {
                inputData.GetInfo().EmploymentIncome.ExemptIncome += row.Value;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptIncomeEmployment26Under)
            {
                inputData.GetInfo().EmploymentIncome26Under.ExemptIncome += row.Value;
                return true;
            }

            if (row.StandardType == Pit11StandardTypes.ExemptIncomeRetirement)
            {
                // Retirement exempt income is the last match, so any other type in the exempt
                // family falls through and returns false.
                inputData.GetInfo().RetirementIncome.ExemptIncome += row.Value;
                return true;
            }

            return false;
        }
    }
}
