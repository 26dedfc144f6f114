/*
 * Contract for a builder that asynchronously produces declaration details of type T from a
 * declaration header.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders
{
    public interface IInputDataBuilder<T> where T : IDeclarationDetails
    {
        Task<T> Build(DeclarationHeader declarationHeader);
    }
}
