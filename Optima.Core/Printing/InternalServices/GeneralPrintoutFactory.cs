/*
 * Creates a printout by loading its stored data and passing it to the factory registered for the
 * runtime type of the parameters. Factories are resolved from the service provider as
 * IPrintoutFactory<TParameters>, closed over that type. Each resolved factory is cached per
 * parameters type in this instance, so later calls skip the container lookup. The cache lives only
 * as long as this object, which is registered as scoped.
 */
using Microsoft.Extensions.Logging;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Optima.Printing.InternalServices
{
    internal class GeneralPrintoutFactory : IGeneralPrintoutFactory
    {
        private readonly IPrintoutDataLoader _printoutDataLoader;
        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<GeneralPrintoutFactory> _logger;
        private readonly ConcurrentDictionary<Type, IPrintoutFactory> _printoutFactories = new ConcurrentDictionary<Type, IPrintoutFactory>();

        public GeneralPrintoutFactory(IPrintoutDataLoader printoutDataLoader, IServiceProvider serviceProvider, ILogger<GeneralPrintoutFactory> logger)
        {
            _printoutDataLoader = printoutDataLoader;
            _serviceProvider = serviceProvider;
            _logger = logger;
        }

        public async Task<IPrintout> CreatePrintout(IPrintoutParameters parameters)
        {
            // Data is loaded before the factory is looked up, so an unsupported parameters type
            // still costs a database query. A null result from the loader is passed on unchanged.
            var printoutData = await _printoutDataLoader.Load(parameters.PrintoutDefinitionInfo);
            return DeterminePrintoutFactoryFromParameters(parameters).CreatePrintout(parameters, printoutData);
        }

        private IPrintoutFactory DeterminePrintoutFactoryFromParameters(IPrintoutParameters parameters)
        {
            // The runtime type is used, so a subclass of a registered parameters type needs its
            // own registration.
            var parametersType = parameters.GetType();

            // Two threads can both miss here and resolve a factory. TryAdd keeps the first one
            // stored, and the indexer below returns that one.
            if (!_printoutFactories.ContainsKey(parametersType))
            {
                var requiredServiceType = typeof(IPrintoutFactory<>).MakeGenericType(parametersType);

                // Throws when no factory is registered, or when the resolved object does not
                // implement the non-generic IPrintoutFactory.
                if (!(_serviceProvider.GetService(requiredServiceType) is IPrintoutFactory printoutFactory))
                {
                    throw new NotSupportedException($"Parameters of type {parametersType} are not supported");
                }

                _printoutFactories.TryAdd(parametersType, printoutFactory);
            }

            return _printoutFactories[parametersType];
        }
    }
}
