/*
 * Routes one payout row, by its StandardType, into the running totals of a PIT-11 input data
 * object. Each public method covers one family of standard types. It first asks an extension
 * predicate whether the type belongs to that family and returns false if not. Otherwise it adds
 * the row's amounts to the matching bucket and returns true, so the result tells the caller
 * whether the row was consumed. Every write is an addition or a flag set to 1, never a reset, so
 * totals build up across rows and a row booked twice is counted twice.
 */
using Optima.Core.DeclarationsService.Constants;
using Optima.Core.DeclarationsService.Extensions;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;

internal class Pit11StandardPayoutTypesProcessor : IPit11StandardPayoutTypesProcessor
{
    /// <summary>
    /// Books under-26 contribution rows. The pension part goes to either the PIT-exempt or the
    /// ordinary social contribution total, while the health part goes to
    /// ExemptRevenue.HealthContributions in both cases. Example: a SocialTaxUnder26 row with
    /// pension 100 and health 50 adds 100 to SocialContributions and 50 to HealthContributions.
    /// </summary>
    public bool ProcessSocialTaxUnder26AgeStandardTypes(
        Pit11TaxReturnInputData inputData,
        Pit11PayoutRow payout)
    {
        // Family guard: types outside this family are left for the other methods and nothing is
        // touched.
        if (!payout.StandardType.IsSocialTaxUnder26AgeType())
            return false;

        // For the exempt under-26 kinds (employment and contract) the pension part goes to the
        // PIT-exempt contribution total, not the ordinary one.
        if (payout.StandardType == Pit11StandardTypes.SocialTaxExemptUnder26
            || payout.StandardType == Pit11StandardTypes.SocialTaxExemptUnder26ForContract)
        {
            inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT += payout.PensionContribution;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            return true;
        }

        // The non-exempt under-26 kind is booked exactly like SocialTaxStandardOther in
        // ProcessSocialTaxStandardTypes.
        if (payout.StandardType == Pit11StandardTypes.SocialTaxUnder26)
        {
            inputData.TaxpayerIncome.Contributions.SocialContributions += payout.PensionContribution;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            return true;
        }

        // Reached when the family predicate accepts the type but none of the branches above
        // matches it; the row is left unbooked and reported as not handled.
        return false;
    }

    /// <summary>
    /// Books contract rows. The exempt kind adds only Value to the Art21Pt148 contract total and
    /// ignores Costs and AdvanceTax. The two taxable kinds add revenue, costs and advance tax to
    /// ContractIncome or ContractIncome26Under.
    /// </summary>
    public bool ProcessContractsStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsContractType())
            return false;

        if (payout.StandardType == Pit11StandardTypes.ContractExemptArt21Pt148)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.ContractAgreements += payout.Value;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ContractIncome)
        {
            inputData.TaxpayerIncome.ContractIncome.Revenue += payout.Value;
            inputData.TaxpayerIncome.ContractIncome.Costs += payout.Costs;
            inputData.TaxpayerIncome.ContractIncome.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ContractIncome26Under)
        {
            inputData.TaxpayerIncome.ContractIncome26Under.Revenue += payout.Value;
            inputData.TaxpayerIncome.ContractIncome26Under.Costs += payout.Costs;
            inputData.TaxpayerIncome.ContractIncome26Under.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Books employment rows. Only three types are matched here; any other type accepted by
    /// IsEmploymentIncomeType returns false without booking. Example: an
    /// EmploymentIncome26UnderKup50 row with Value 5000, Costs 250 and AdvanceTax 0 adds 5000 to
    /// RevenueKup50, 250 to CostsKup50 and 0 to Tax.
    /// </summary>
    public bool ProcessEmploymentIncomeStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsEmploymentIncomeType())
            return false;

        if (payout.StandardType == Pit11StandardTypes.EmploymentExemptArt21Pt148)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.EmploymentAndRelated += payout.Value;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.EmploymentIncome26Under)
        {
            inputData.TaxpayerIncome.EmploymentIncome26Under.Revenue += payout.Value;
            inputData.TaxpayerIncome.EmploymentIncome26Under.Costs += payout.Costs;
            inputData.TaxpayerIncome.EmploymentIncome26Under.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.EmploymentIncome26UnderKup50)
        {
            // The Kup50 kind keeps its revenue and costs in separate fields but shares the single
            // Tax total with the plain under-26 rows.
            inputData.TaxpayerIncome.EmploymentIncome26Under.RevenueKup50 += payout.Value;
            inputData.TaxpayerIncome.EmploymentIncome26Under.CostsKup50 += payout.Costs;
            inputData.TaxpayerIncome.EmploymentIncome26Under.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        return false;
    }


    /// <summary>
    /// Books retirement rows into RetirementIncome, with the same plain/Kup50 split as employment.
    /// It also books ContractIncomeRetirementAge into its own bucket.
    /// </summary>
    public bool ProcessRetirementStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsRetirementType())
            return false;

        if (payout.StandardType == Pit11StandardTypes.RetirementIncome)
        {
            inputData.TaxpayerIncome.RetirementIncome.Revenue += payout.Value;
            inputData.TaxpayerIncome.RetirementIncome.Costs += payout.Costs;
            inputData.TaxpayerIncome.RetirementIncome.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.RetirementIncomeKup50)
        {
            inputData.TaxpayerIncome.RetirementIncome.RevenueKup50 += payout.Value;
            inputData.TaxpayerIncome.RetirementIncome.CostsKup50 += payout.Costs;
            inputData.TaxpayerIncome.RetirementIncome.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        // This branch is reached only when IsRetirementType accepts this contract type; otherwise
        // the guard above returns false first.
        if (payout.StandardType == Pit11StandardTypes.ContractIncomeRetirementAge)
        {
            inputData.TaxpayerIncome.ContractIncomeRetirementAge.Revenue += payout.Value;
            inputData.TaxpayerIncome.ContractIncomeRetirementAge.Costs += payout.Costs;
            inputData.TaxpayerIncome.ContractIncomeRetirementAge.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Books maternity benefit rows. Taxable kinds add only revenue and advance tax, with no costs.
    /// The exempt kind adds only Value to the Art21Pt148 maternity total.
    /// </summary>
    public bool ProcessMaternityBenefitStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsMaternityBenefitType())
            return false;

        if (payout.StandardType == Pit11StandardTypes.MaternityBenefitIncome)
        {
            inputData.TaxpayerIncome.MaternityBenefitIncome.Revenue += payout.Value;
            inputData.TaxpayerIncome.MaternityBenefitIncome.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.MaternityBenefitIncome26Under)
        {
            inputData.TaxpayerIncome.MaternityBenefitIncome26Under.Revenue += payout.Value;
            inputData.TaxpayerIncome.MaternityBenefitIncome26Under.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.MaternityBenefitIncomeRetirementAge)
        {
            inputData.TaxpayerIncome.MaternityBenefitIncomeRetirementAge.Revenue += payout.Value;
            inputData.TaxpayerIncome.MaternityBenefitIncomeRetirementAge.Tax += (decimal)payout.AdvanceTax;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.MaternityBenefitExemptArt21Pt148)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pt148.MaternityBenefits += payout.Value;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Books Art21Pts152To154 exempt rows: nine types, one for each pair of category (employment,
    /// contract, maternity) and section (152, 153, 154). Value goes to the category total, and the
    /// section flag is set. Example: an Employment153 row of 800 and a Contract152 row of 200 give
    /// EmploymentAndRelated 800 and ContractAgreements 200, with both Section153 and Section152 set
    /// to 1.
    /// </summary>
    public bool ProcessArt21Pts152To154StandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsArt21Pts152To154Type())
            return false;

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Employment153)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.EmploymentAndRelated += payout.Value;
            // The flag is assigned, not added, so repeated rows of one section leave it at 1.
            // Flags are never cleared here, so several sections can be marked at once.
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section153 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Employment152)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.EmploymentAndRelated += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section152 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Employment154)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.EmploymentAndRelated += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section154 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Contract153)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.ContractAgreements += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section153 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Contract154)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.ContractAgreements += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section154 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Contract152)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.ContractAgreements += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section152 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Maternity153)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.MaternityBenefits += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section153 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Maternity154)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.MaternityBenefits += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section154 = 1;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptArt21Pts152To154Maternity152)
        {
            inputData.TaxpayerIncome.ExemptRevenue.Art21Pts152To154.MaternityBenefits += payout.Value;
            inputData.TaxpayerIncome.ExemptRevenue.ExemptRevenueType.Section152 = 1;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Books standard contribution rows. SocialTaxStandardOther sends the pension part to ordinary
    /// SocialContributions, while SocialTaxExemptPIT sends it to the PIT-exempt total. The health
    /// part goes to HealthContributions either way.
    /// </summary>
    public bool ProcessSocialTaxStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsSocialTaxStandardType())
            return false;

        if (payout.StandardType == Pit11StandardTypes.SocialTaxStandardOther)
        {
            inputData.TaxpayerIncome.Contributions.SocialContributions += payout.PensionContribution;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.SocialTaxExemptPIT)
        {
            inputData.TaxpayerIncome.Contributions.SocialContributionsExemptPIT += payout.PensionContribution;
            inputData.TaxpayerIncome.ExemptRevenue.HealthContributions += payout.HealthInsuranceContribution;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Books exempt income rows by adding only Value to the ExemptIncome field of EmploymentIncome,
    /// EmploymentIncome26Under or RetirementIncome. Costs and advance tax of these rows are not
    /// booked.
    /// </summary>
    public bool ProcessExemptIncomeStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout)
    {
        if (!payout.StandardType.IsExemptIncomeType())
            return false;

        if (payout.StandardType == Pit11StandardTypes.ExemptIncomeEmployment)
        {
            inputData.TaxpayerIncome.EmploymentIncome.ExemptIncome += payout.Value;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptIncomeEmployment26Under)
        {
            inputData.TaxpayerIncome.EmploymentIncome26Under.ExemptIncome += payout.Value;
            return true;
        }

        if (payout.StandardType == Pit11StandardTypes.ExemptIncomeRetirement)
        {
            inputData.TaxpayerIncome.RetirementIncome.ExemptIncome += payout.Value;
            return true;
        }

        return false;
    }
}
