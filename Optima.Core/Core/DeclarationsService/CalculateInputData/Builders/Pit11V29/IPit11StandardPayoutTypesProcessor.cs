using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Eight checks with one shape: input data and one payout in, a bool out. Social tax has a
    /// separate under-26 variant, and Art21 points 152 to 154 have their own method.
    /// </summary>
    internal interface IPit11StandardPayoutTypesProcessor
    {
        bool ProcessSocialTaxUnder26AgeStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessContractsStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessEmploymentIncomeStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessRetirementStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessMaternityBenefitStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessArt21Pts152To154StandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessSocialTaxStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        bool ProcessExemptIncomeStandardTypes(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
    }
}
