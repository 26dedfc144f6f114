/*
 * Contract for writing PIT-11 content onto a declaration adapter: the exemption cause, single
 * payout rows, summary rows and tax amounts. It also computes a contribution amount for a payout
 * row. WriteTaxAmounts takes the exemption flag and the amount from its caller.
 */
using DeclarationDetailsModels;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;

namespace Pit11Handling
{
    internal interface IPit11PayoutHandler
    {
        void WriteExemptionCause(DeclarationDetailsAdapter declaration, TaxAdvanceExemptionCause exemptionCause);
        void WritePayoutRow(DeclarationDetailsAdapter declaration, Pit11PayoutRow payout);
        void WriteSummaryRow(DeclarationDetailsAdapter declaration, Pit11PayoutRow payout);
        decimal CalculateContribution(Pit11PayoutRow payout);
        void WriteTaxAmounts(DeclarationDetailsAdapter declaration, Pit11PayoutRow payout, bool isExempt, decimal amount);
    }
}
