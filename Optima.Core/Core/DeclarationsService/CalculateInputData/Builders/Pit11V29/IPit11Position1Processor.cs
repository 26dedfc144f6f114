using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11Position1Processor
    {
        /// <summary>
        /// Async, unlike most processors here, so callers must await it before later steps read
        /// inputData.
        /// </summary>
        Task ProcessPit11Position1(Pit11TaxReturnInputData inputData, TaxAdvanceExemptionDetailedType advanceExemptionType, Pit11PayoutRow payout, Pit11ScanResult scanResults, bool useOptionalCosts);
    }
}
