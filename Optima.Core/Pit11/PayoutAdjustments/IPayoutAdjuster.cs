/*
 * Declares three synchronous operations on one payout row; two share the full adapter, row, flags,
 * option and amount signature and one resets.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using DeclarationDetailsModels;

namespace Pit11.PayoutAdjustments
{
    internal interface IPayoutAdjuster
    {
        void ApplyPayoutAmounts(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, Pit11Results.Pit11Flags flags, bool option, decimal amount);
        /// <summary>
        /// Takes no flags, option or amount, so a reset can depend only on the adapter and the row.
        /// </summary>
        void ResetPayout(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        void AdjustPayoutAmounts(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, Pit11Results.Pit11Flags flags, bool option, decimal amount);
    }
}
