/*
 * Declares two synchronous setters on a payout row: one writes a base amount together with a Kup50
 * value, the other works from adapter and flags instead.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using DeclarationDetailsModels;

namespace Pit11.Kup50Base
{
    internal interface IKup50BaseSetter
    {
        void SetKup50Base(Pit11PayoutRow payoutRow, decimal baseAmount, Kup50WithBaseAndExemptIncome kup50);
        void ApplyPayoutType(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, Pit11Results.Pit11Flags flags);
    }
}
