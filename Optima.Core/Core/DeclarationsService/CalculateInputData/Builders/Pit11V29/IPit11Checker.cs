/*
 * Contract for yes-or-no tests used while preparing PIT-11 data: checks on social tax codes, on
 * CDNPlcfg.StandardowyTypSkladnikaEnum standard type values, on a single Pit11PayoutRow and on a
 * PIT position code string. Every method returns only a bool, so callers branch on the answer
 * while the rules themselves sit in the implementation.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    public interface IPit11Checker
    {
        bool IsSocialTaxCodeForBenefits(string socialTaxCode);
        bool IsStandardTypeSkippedForForeignCurrency(CDNPlcfg.StandardowyTypSkladnikaEnum standardType);
        bool IsStandardTypeForBasisTaxableSocialContribution(CDNPlcfg.StandardowyTypSkladnikaEnum standardType);
        bool IsStandardTypeForOvertime(CDNPlcfg.StandardowyTypSkladnikaEnum standardType);
        bool IsStandardTypeForAdditionalOrTemporaryLeave(CDNPlcfg.StandardowyTypSkladnikaEnum standardType);
        bool ShouldSkipContributionCalculation(Pit11PayoutRow payout);
        bool CheckPitCodeContainsB(string positionPitCode);
        bool IsStandardTypeForBasisTax(CDNPlcfg.StandardowyTypSkladnikaEnum standardType);
        bool IsSocialTaxCodeForMaternityBenefits(string socialTaxCode);
        bool IsStandardTypeForBasicSalary(CDNPlcfg.StandardowyTypSkladnikaEnum type);
    }
}
