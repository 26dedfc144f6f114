/*
 * Declares two synchronous yes/no checks against a declaration adapter; the second also receives a
 * caller-supplied boolean option and the first does not.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using DeclarationDetailsModels;

namespace Pit11.Eligibility
{
    internal interface IEligibilityChecker
    {
        bool IsEligibleForPayout(DeclarationDetailsAdapter adapter);
        bool CanProcessPayout(DeclarationDetailsAdapter adapter, bool option);
    }
}
