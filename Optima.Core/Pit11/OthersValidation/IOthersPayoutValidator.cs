/*
 * Declares asynchronous validation of a list of Pit11OthersPayoutRow against the adapter,
 * returning a dedicated result object rather than a plain boolean.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using DeclarationDetailsModels;

namespace Pit11.OthersValidation
{
    internal interface IOthersPayoutValidator
    {
        Task<OthersPayoutCheckResult> ValidateOthersPayouts(IReadOnlyList<Pit11OthersPayoutRow> payoutRows, DeclarationDetailsAdapter adapter);
    }
}
