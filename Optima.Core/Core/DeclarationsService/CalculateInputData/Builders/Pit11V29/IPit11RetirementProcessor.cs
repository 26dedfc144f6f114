using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Three retirement-age cases: with exemption, without exemption, and limit exceeded.
    /// </summary>
    internal interface IPit11RetirementProcessor
    {
        /// <summary>
        /// The two async cases take the employee id; the without-exemption case needs only the
        /// payout, scan result and cost inputs.
        /// </summary>
        Task ProcessRetirementAgeWithExemption(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, TaxAdvanceExemptionDetailedType advanceExemptionType, int employeeId);
        void ProcessRetirementAgeWithoutExemption(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, Pit11ScanResult scanResult, bool useOptionalCosts, decimal theoreticalCosts);
        /// <summary>
        /// Takes both the employee id and the cost inputs of the without-exemption case.
        /// </summary>
        Task ProcessRetirementAgeLimitExceeded(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, int employeeId, Pit11ScanResult scanResult, bool useOptionalCosts, decimal theoreticalCosts);
    }
}
