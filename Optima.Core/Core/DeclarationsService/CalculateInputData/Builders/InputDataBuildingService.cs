/*
 * Produces the input data for a declaration by asking the builder factory for the builder of the
 * requested details type and wrapping its result in a new InputData. A second entry point takes
 * the same freshly built data and then applies the elements stored on a DeklNag record through the
 * declaration elements service. Both methods share only the injected factory and elements service,
 * and keep no state between calls.
 */
using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Optima.Core.DeclarationsService.Models.DeclarationObject;
using Optima.Core.DeclarationsService.Models.InputDataApiModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using System.Threading.Tasks;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders
{
    public class InputDataBuildingService : IInputDataBuildingService
    {

        private readonly IDeclarationBuilderFactory _factory;
        private readonly IDeclarationElementsService _declarationElementsService;

        public InputDataBuildingService(IDeclarationBuilderFactory factory, IDeclarationElementsService declarationElementsService)
        {
            _factory = factory;
            _declarationElementsService = declarationElementsService;
        }

        /// <summary>
        /// An unsupported details type surfaces here as the factory's NotSupportedException, and no
        /// InputData is created.
        /// </summary>
        public async Task<IInputData<T>> BuildInputData<T>(DeclarationHeader declarationHeader) where T : class, IDeclarationDetails, new()
        {
            var builder = _factory.CreateBuilder<T>();
            var inputData = new InputData<T>();
            inputData.DeclarationDetails = await builder.Build(declarationHeader);
            return inputData;
        }

        /// <summary>
        /// The build step must come first, because the stored elements are mapped onto the
        /// DeclarationDetails object that only exists once the builder has returned it.
        /// </summary>
        public async Task<IInputData<T>> BuildInputDataFromDatabase<T>(DeklNag deklNag, DeclarationHeader declarationHeader) where T : class, IDeclarationDetails, new()
        {
            var inputData = await BuildInputData<T>(declarationHeader);
            _declarationElementsService.MapDeklElemsToDeclarationDetails(deklNag.DeklElems, inputData.DeclarationDetails);
            return inputData;
        }
    }
}
