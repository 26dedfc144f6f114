using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Each adjustment works on the whole input data rather than one payout, and returns a bool.
    /// </summary>
    internal interface IPit11IncomeAdjuster
    {
        bool AdjustArt21Pt148(Pit11TaxReturnInputData inputData);
        bool AdjustArt21Pts152To154(Pit11TaxReturnInputData inputData, bool isRetired);
    }
}
