/*
 * Contract for saving a full declaration, either as a new record or over an existing DeklNag, with
 * success or failure reported as a Result.
 */
using System.Threading.Tasks;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Results;

namespace Optima.Core.DeclarationsService.DeclarationsDbServices
{
    public interface ISaveDeclarationService
    {
        Task<Result> Save<T>(FullDeclaration<T> fullDeclaration) where T : class, IDeclarationDetails;
        Task<Result> SaveExisting<T>(FullDeclaration<T> fullDeclaration, DeklNag deklNag) where T : class, IDeclarationDetails;
    }
}
