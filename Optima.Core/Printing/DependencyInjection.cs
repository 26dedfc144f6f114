/*
 * Registers the printing services in a service collection, all with scoped lifetime. The printout
 * factory and data loader are added first, then implementation types taken from an
 * OptimaPrintingOptions callback, then the dynamic language services. The callback runs once,
 * immediately, during registration. A missing dynamic parameter handler or dynamic expression
 * handler throws ArgumentNullException, as does a missing DB connection factory unless one is
 * already registered. The decompressor falls back to the GZip implementation, and printout engines
 * are optional.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Base.Abstractions.Database;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.InternalServices;
using Optima.Printing.Printouts;
using Optima.Utils;
using Optima.Utils.DynamicLanguage.Services;
using System;
using System.Linq;

namespace Optima.Printing
{
    public static class DependencyInjection
    {
        public static IServiceCollection AddOptimaPrintingServices(this IServiceCollection services, Action<OptimaPrintingOptions> optionsAction)
        {
            // If the options step throws, the two registrations made before it stay in the
            // collection.
            services.AddScoped<IGeneralPrintoutFactory, GeneralPrintoutFactory>()
                .AddScoped<IPrintoutDataLoader, PrintoutDataLoader>()
                .AddServicesFromOptimaPrintingOptions(optionsAction)
                .AddDynamicLanguageServices(ServiceLifetime.Scoped);

            return services;
        }

        private static IServiceCollection AddServicesFromOptimaPrintingOptions(this IServiceCollection services, Action<OptimaPrintingOptions> optionsAction)
        {
            var optimaPrintingOptions = new OptimaPrintingOptions();
            // The callback runs synchronously here, so the options must be fully set when it
            // returns. A null callback throws NullReferenceException.
            optionsAction(optimaPrintingOptions);

            services.AddDbConnectionFactory(optimaPrintingOptions)
                .AddDynamicParameterHandler(optimaPrintingOptions)
                .AddDynamicExpressionHandler(optimaPrintingOptions)
                .AddPrintoutEngines(optimaPrintingOptions)
                .AddPrintDecompressor(optimaPrintingOptions);

            return services;
        }

        private static IServiceCollection AddDbConnectionFactory(this IServiceCollection services, OptimaPrintingOptions optimaPrintingOptions)
        {
            // A configured type is used first. Otherwise, an IDbConnectionFactory registered
            // before this call is accepted, and a later registration is not seen by this check.
            if (optimaPrintingOptions.DbConnectionFactoryType != null)
            {
                services.AddScoped(typeof(IDbConnectionFactory), optimaPrintingOptions.DbConnectionFactoryType);
            }
            else if (services.All(x => x.ServiceType != typeof(IDbConnectionFactory)))
            {
                ThrowNoImplementationSpecified(nameof(IDbConnectionFactory));
            }

            return services;
        }

        private static IServiceCollection AddDynamicParameterHandler(this IServiceCollection services, OptimaPrintingOptions optimaPrintingOptions)
        {
            // Unlike the connection factory, an existing registration is not accepted here, so the
            // type must come from the options.
            if (optimaPrintingOptions.DynamicParameterHandler != null)
            {
                services.AddScoped(typeof(IDynamicParameterHandler), optimaPrintingOptions.DynamicParameterHandler);
            }
            else
            {
                ThrowNoImplementationSpecified(nameof(IDynamicParameterHandler));
            }

            return services;
        }

        private static IServiceCollection AddDynamicExpressionHandler(this IServiceCollection services, OptimaPrintingOptions optimaPrintingOptions)
        {
            if (optimaPrintingOptions.DynamicExpressionHandler != null)
            {
                services.AddScoped(typeof(IDynamicExpressionHandler), optimaPrintingOptions.DynamicExpressionHandler);
            }
            else
            {
                ThrowNoImplementationSpecified(nameof(IDynamicExpressionHandler));
            }

            return services;
        }

        private static IServiceCollection AddPrintDecompressor(this IServiceCollection services, OptimaPrintingOptions optimaPrintingOptions)
        {
            if (optimaPrintingOptions.PrintDecompressorType != null)
            {
                services.AddScoped(typeof(IPrintDecompressor), optimaPrintingOptions.PrintDecompressorType);
            }
            else
            {
                // Without a configured type, GZip decompression is used.
                services.AddScoped<IPrintDecompressor, GZipPrintDecompressor>();
            }

            return services;
        }

        private static IServiceCollection AddPrintoutEngines(this IServiceCollection services, OptimaPrintingOptions optimaPrintingOptions)
        {
            // A null options object, a null dictionary or an empty dictionary registers nothing.
            if (optimaPrintingOptions?.PrintoutEngines?.Any() == true)
            {
                foreach (var printoutEngine in optimaPrintingOptions.PrintoutEngines)
                {
                    var printoutParametersType = printoutEngine.Key;
                    var printoutFactoryType = printoutEngine.Value;
                    // Each key is a closed IPrintoutFactory<TParameters> type and each value is
                    // its implementing factory. GeneralPrintoutFactory resolves these at run time.
                    services.AddScoped(printoutParametersType, printoutFactoryType);
                }
            }

            return services;
        }

        private static void ThrowNoImplementationSpecified(string interfaceName)
        {
            // Thrown while services are being registered, so missing configuration fails before
            // any printout is created.
            throw new ArgumentNullException($"Cannot add {interfaceName} to service collection. No implementation type was specified.");
        }
    }
}
