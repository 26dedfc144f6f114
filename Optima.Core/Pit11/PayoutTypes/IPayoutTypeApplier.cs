/*
 * Declares a single synchronous step that applies an exemption type to a payout row using the
 * adapter and flags, returning nothing to the caller.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Pit11.Validation;
using Pit11.AdvanceExemptions;
using DeclarationDetailsModels;

namespace Pit11.PayoutTypes
{
    internal interface IPayoutTypeApplier
    {
        void ApplyExemptionType(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, TaxAdvanceExemptionDetailedType exemptionType, Pit11Results.Pit11Flags flags);
    }
}
