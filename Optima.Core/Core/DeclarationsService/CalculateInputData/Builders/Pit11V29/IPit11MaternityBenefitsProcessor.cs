using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns;
using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11MaternityBenefitsProcessor
    {
        /// <summary>
        /// The scan result comes from IPit11ScanService.Scan, so the scan has to run before this
        /// call.
        /// </summary>
        void ProcessMaternityBenefit(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, TaxAdvanceExemptionDetailedType exemptionType, Pit11ScanResult scanResults);
    }
}
