using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Final steps on the assembled input data; the membership fee limit depends on the year, the
    /// signatures on two flags.
    /// </summary>
    internal interface IPit11PostProcessor
    {
        void CalculateIncome(Pit11TaxReturnInputData inputData);
        void SetLimitForMembershipFees(Pit11TaxReturnInputData inputData, int year);
        void SetRevenueToIncome(Pit11TaxReturnInputData inputData);
        void SetSignatures(Pit11TaxReturnInputData inputData, bool addSignature, bool addAuthorizedPersonSignature);
    }
}
