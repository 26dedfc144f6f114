using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Three under-26 cases. Only the with-exemption case needs no scan results or cost inputs; the
    /// other two take the same five arguments.
    /// </summary>
    internal interface IPit11Under26LimitProcessor
    {
        void ProcessUnder26WithoutExemption(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, Pit11ScanResult scanResults, bool useOptionalCosts, decimal theoreticalCosts);
        void ProcessUnder26WithExemption(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        void ProcessUnder26LimitExceeded(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, Pit11ScanResult scanResults, bool useOptionalCosts, decimal theoreticalCosts);
    }
}
