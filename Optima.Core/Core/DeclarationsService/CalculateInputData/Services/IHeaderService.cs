/*
 * Contract for building a declaration's data header asynchronously from its DeclarationHeader.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;

namespace Optima.Core.DeclarationsService.CalculateInputData.Services
{
    public interface IHeaderService
    {
        Task<DeclarationDataHeader> GetHeader(DeclarationHeader declarationHeader);
    }
}
