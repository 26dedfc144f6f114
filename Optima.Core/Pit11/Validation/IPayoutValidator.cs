/*
 * Declares asynchronous validation of the main payout row list, returning true or false and also
 * receiving the flags object other Pit11 contracts take.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Results;
using System.Collections.Generic;
using System.Threading.Tasks;
using DeclarationDetailsModels;

namespace Pit11.Validation
{
    internal interface IPayoutValidator
    {
        Task<bool> ValidatePayouts(IReadOnlyList<Pit11PayoutRow> payoutRows, DeclarationDetailsAdapter adapter, Pit11Results.Pit11Flags flags);
    }
}
