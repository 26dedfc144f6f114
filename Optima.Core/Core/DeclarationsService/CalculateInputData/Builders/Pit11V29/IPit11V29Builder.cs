using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    internal interface IPit11V29Builder
    {
        /// <summary>
        /// Builds the full PIT-11 input data from one declaration header, asynchronously.
        /// </summary>
        Task<Pit11TaxReturnInputData> Build(DeclarationHeader declarationHeader);
    }
}
