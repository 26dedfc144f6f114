/*
 * Declares eight synchronous yes/no predicates over one payout row, each taking the same adapter
 * and row pair so callers can evaluate or combine them independently.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using DeclarationDetailsModels;

namespace Pit11.RowChecks
{
    internal interface IPayoutRowChecks
    {
        bool IsSpecialPayout(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        bool HasForeignTax(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        bool IsExempt(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        bool IsTaxable(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        bool HasExemptIncome(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        bool IsCompanyPayout(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        bool HasAdvanceTax(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
        /// <summary>
        /// Like every other predicate here it takes no flags, option or amount, so its answer can
        /// depend only on the adapter and the row.
        /// </summary>
        bool IsZeroTax(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow);
    }
}
