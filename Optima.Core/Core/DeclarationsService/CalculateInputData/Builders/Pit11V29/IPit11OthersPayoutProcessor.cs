using System.Collections.Generic;
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11OthersPayoutProcessor
    {
        /// <summary>
        /// Handles the rows from LoadOthersPayoutAsync, kept apart from the main payout rows, and
        /// returns its own result type.
        /// </summary>
        Task<OthersPayoutProcessingResult> ProcessAsync(IReadOnlyList<Pit11OthersPayoutRow> payouts, Pit11TaxReturnInputData inputData);
    }
}
