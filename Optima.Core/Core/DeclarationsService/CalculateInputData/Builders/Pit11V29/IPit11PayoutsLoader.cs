using System.Collections.Generic;
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Loads two kinds of rows for one declaration header; each kind goes to its own processor
    /// interface.
    /// </summary>
    internal interface IPit11PayoutsLoader
    {
        Task<IReadOnlyList<Pit11PayoutRow>> LoadPayoutsAsync(DeclarationHeader header);
        Task<IReadOnlyList<Pit11OthersPayoutRow>> LoadOthersPayoutAsync(DeclarationHeader header);
    }
}
