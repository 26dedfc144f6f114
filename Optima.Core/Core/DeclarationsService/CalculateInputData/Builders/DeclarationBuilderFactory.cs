/*
 * Resolves the input-data builder for a declaration details model type, so callers never name a
 * builder class themselves. A static table maps each supported model type to a builder service
 * type, and that service type is then resolved from the dependency injection container. Only the
 * table and the container together decide which builder serves a model.
 */
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using System;
using System.Collections.Generic;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders
{
    public class DeclarationBuilderFactory : IDeclarationBuilderFactory
    {
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Shared by every factory instance and only read after it is initialised; supporting a new
        /// model means adding a pair here and registering the builder service in the container.
        /// </summary>
        private static readonly Dictionary<Type, Type> BuilderMap = new Dictionary<Type, Type>
        {
            { typeof(Pit11TaxReturnInputData), typeof(IPit11V29Builder) },
        };

        public DeclarationBuilderFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IInputDataBuilder<T> CreateBuilder<T>() where T : class, IDeclarationDetails
        {
            var type = typeof(T);
            // A model type missing from the table fails here with NotSupportedException, before
            // the container is asked for anything.
            if (!BuilderMap.TryGetValue(type, out var builderType))
            {
                throw new NotSupportedException($"Model type '{type.Name}' is not supported. ");
            }

            // GetRequiredService throws if the mapped builder was never registered, and the cast
            // throws if the resolved service does not implement IInputDataBuilder for this T.
            return (IInputDataBuilder<T>)_serviceProvider.GetRequiredService(builderType);
        }

    }
}
