/*
 * Contract for getting an input data builder matched to a declaration details type, chosen by the
 * type argument.
 */
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders
{
    public interface IDeclarationBuilderFactory
    {
        IInputDataBuilder<T> CreateBuilder<T>() where T : class, IDeclarationDetails;
    }
}
