/*
 * Declares exemption operations on a single payout row: two awaitable saves and one synchronous
 * apply step, sharing adapter, row, flags, option and amount inputs.
 */
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using System.Threading.Tasks;
using DeclarationDetailsModels;

namespace Pit11.Exemptions
{
    internal interface IExemptionService
    {
        Task SaveExemptionDetail(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, TaxAdvanceExemptionDetailedType exemptionType, int number);
        /// <summary>
        /// The only non-awaitable member here, and unlike SaveExemptionAmounts it takes no number
        /// argument.
        /// </summary>
        void ApplyExemptionAmounts(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, Pit11Results.Pit11Flags flags, bool option, decimal amount);
        Task SaveExemptionAmounts(DeclarationDetailsAdapter adapter, Pit11PayoutRow payoutRow, int number, Pit11Results.Pit11Flags flags, bool option, decimal amount);
    }
}
