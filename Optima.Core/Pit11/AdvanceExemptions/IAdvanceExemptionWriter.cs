/*
 * Declares the asynchronous contract for storing an advance-exemption result for one payout row,
 * given the adapter, exemption type, flags and a boolean option.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using System.Threading.Tasks;
using DeclarationDetailsModels;

namespace Pit11.AdvanceExemptions
{
    internal interface IAdvanceExemptionWriter
    {
        Task SaveAdvanceExemption(DeclarationDetailsAdapter adapter, TaxAdvanceExemptionDetailedType exemptionType, Pit11PayoutRow payoutRow, Pit11Results.Pit11Flags flags, bool option);
    }
}
