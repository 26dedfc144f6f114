using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Apart from CalculateExemptValue, every member returns void and acts through the input data
    /// and payout it is given.
    /// </summary>
    internal interface IPit11ExemptProcessor
    {
        void SetExemptRevenueType(Pit11TaxReturnInputData inputData, TaxAdvanceExemptionCause advanceTaxExemptionCause);
        void AddToExemptRevenue_Art21Pt148(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        void AddToExemptRevenue_Art21Pts152To154(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout);
        decimal CalculateExemptValue(Pit11PayoutRow payout);
        /// <summary>
        /// The caller supplies theoreticalCosts and whether optional costs apply; neither is worked
        /// out here.
        /// </summary>
        void ProcessNoExemption(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, bool useOptionalCosts, decimal theoreticalCosts);
    }
}
