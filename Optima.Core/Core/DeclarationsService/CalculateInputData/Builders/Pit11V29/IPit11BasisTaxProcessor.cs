using Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Both methods return void, so their effect shows only in the objects passed in.
    /// </summary>
    internal interface IPit11BasisTaxProcessor
    {
        void ProcessIncomeForBasisTax(Pit11PayoutRow payout, decimal value, Kup50WithBaseAndExemptIncome income);
        void DistributeTax(Pit11TaxReturnInputData inputData, Pit11PayoutRow payout, Pit11ScanResult scanResults);
    }
}
