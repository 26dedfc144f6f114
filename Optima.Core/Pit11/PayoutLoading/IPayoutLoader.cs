/*
 * Declares asynchronous loading of both payout row kinds from a declaration header, each returned
 * as a read-only list matching the list types the validators accept.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pit11.PayoutLoading
{
    internal interface IPayoutLoader
    {
        Task<IReadOnlyList<Pit11PayoutRow>> LoadPayoutRows(DeclarationHeader declarationHeader);
        Task<IReadOnlyList<Pit11OthersPayoutRow>> LoadOthersPayoutRows(DeclarationHeader declarationHeader);
    }
}
