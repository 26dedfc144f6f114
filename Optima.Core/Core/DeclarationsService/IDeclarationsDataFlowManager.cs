/*
 * Contract for the declaration workflow: calculating from a header, with or without a form, and
 * editing a stored declaration by id.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Results;

namespace Optima.Core.DeclarationsService
{
    public interface IDeclarationsDataFlowManager
    {
        Task<Result> Calculate(DeclarationHeader declarationHeader);
        Task<Result> CalculateWithForm(DeclarationHeader declarationHeader);
        Task<Result> Edit(int declarationId);
    }
}
