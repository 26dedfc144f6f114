/*
 * Declares two synchronous steps that apply Kup50 data to a payout row, both taking the same base
 * amount, boolean option and amount arguments.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using DeclarationDetailsModels;

namespace Pit11.Kup50Income
{
    internal interface IKup50IncomeApplier
    {
        void ApplyKup50Income(Pit11PayoutRow payoutRow, Kup50WithBaseAndExemptIncome kup50, decimal baseAmount, bool option, decimal amount);
        /// <summary>
        /// Differs from ApplyKup50Income only in also receiving the declaration adapter.
        /// </summary>
        void ApplyKup50Exemption(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, Kup50WithBaseAndExemptIncome kup50, decimal baseAmount, bool option, decimal amount);
    }
}
