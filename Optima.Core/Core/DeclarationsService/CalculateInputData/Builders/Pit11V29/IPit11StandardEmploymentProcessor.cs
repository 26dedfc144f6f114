using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11StandardEmploymentProcessor
    {
        /// <summary>
        /// Works only on the payout and income, without inputData; ProcessStandardEmployment takes
        /// the same arguments plus inputData.
        /// </summary>
        void ApplyStandardRevenueCostHandling(Pit11PayoutRow payout, Kup50WithBaseAndExemptIncome income, decimal value, bool useOptionalCosts, decimal theoreticalCosts);
        void ProcessStandardEmployment(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, Kup50WithBaseAndExemptIncome income, decimal value, bool useOptionalCosts, decimal theoreticalCosts);
    }
}
