/*
 * Contract for assembling the full input data of a declaration with details type T, either from a
 * header alone or from a stored DeklNag record plus the header.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders
{
    public interface IInputDataBuildingService
    {
        Task<IInputData<T>> BuildInputData<T>(DeclarationHeader declarationHeader) where T : class, IDeclarationDetails, new();
        /// <summary>
        /// Takes a stored DeklNag as well as the header; the new() constraint, shared with
        /// BuildInputData, lets implementations create the details object themselves.
        /// </summary>
        Task<IInputData<T>> BuildInputDataFromDatabase<T>(DeklNag deklNag, DeclarationHeader declarationHeader) where T : class, IDeclarationDetails, new();
    }
}
