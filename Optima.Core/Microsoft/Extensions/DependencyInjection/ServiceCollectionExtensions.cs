/*
 * Registers the Optima core services into a service collection. Both AddOptimaCore overloads
 * register the credentials container as a singleton, then the shared set of core, trade, payroll,
 * fixed asset, declaration, KSeF and stamp services, then the services chosen in the options
 * action. The options object is built, filled by the caller's action and read once during
 * registration, so changes to it afterwards have no effect. Initializer and sign-in configuration
 * fall back to defaults when no choice is made, while printing is added only on request.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Core;
using Optima.Core.Abstractions;
using Optima.Core.Abstractions.Login;
using Optima.Core.Abstractions.Progress;
using Optima.Core.AssemblyHandlers;
using Optima.Core.Common;
using Optima.Core.Common.Login;
using Optima.Core.Common.OptimaStampObject;
using Optima.Core.Common.Progress;
using Optima.Core.Declarations.Calculate;
using Optima.Core.Declarations.Delete;
using Optima.Core.DeclarationsService;
using Optima.Core.FixedAssets;
using Optima.Core.HrPayroll;
using Optima.Core.Services;
using Optima.Core.Trade;
using Optima.Core.Trade.Ean;
using Optima.Printing;
using Optima.Printing.Cascade;
using Optima.Printing.Cascade.Services;
using Optima.Results.Abstraction;
using SmartFormat;
using System;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// The factory is called right away, once, and its result is registered as a singleton
        /// instance; it is not called per resolution.
        /// </summary>
        public static IServiceCollection AddOptimaCore(this IServiceCollection serviceCollection, Func<ICredentialsContainer> credentialsProviderFactory, Action<OptimaCoreServicesOptions> optionsAction = null)
        {
            serviceCollection.AddSingleton<ICredentialsContainer>(credentialsProviderFactory());
            serviceCollection
                .CommonAddOptimaCore()
                .AddOptimaCoreServicesOptions(optionsAction);
            return serviceCollection;
        }

        public static IServiceCollection AddOptimaCore(this IServiceCollection serviceCollection, ICredentialsContainer credentials, Action<OptimaCoreServicesOptions> optionsAction = null)
        {
            // Here the caller's instance is registered directly, with no factory call.
            serviceCollection.AddSingleton(credentials);
            serviceCollection
                .CommonAddOptimaCore()
                .AddOptimaCoreServicesOptions(optionsAction);
            return serviceCollection;
        }

        private static IServiceCollection CommonAddOptimaCore(this IServiceCollection serviceCollection)
        {
            // Register core application services
            serviceCollection.AddSingleton<IOptimaApplication, OptimaApplication>();
            serviceCollection.AddSingleton<IOptimaConfiguration, OptimaConfiguration>();
            serviceCollection.AddSingleton<IOptimaDbConnectionFactory, DefaultOptimaDbConnectionFactory>();
            serviceCollection.AddSingleton<IDateTimeProvider, DateTimeProvider>();
            serviceCollection.AddSingleton<IPathProvider, PathProvider>();
            serviceCollection.AddSingleton<ILoginServiceFactory, LoginServiceFactory>();
            serviceCollection.AddScoped<IAccountingOfficeService, AccountingOfficeService>();
            serviceCollection.AddScoped<IOptimaLogsService, OptimaLogsService>();
            serviceCollection.AddScoped<ISubtaskGroupingService, SubtaskGroupingService>();
            // Fully qualified, so this is the Optima.Core provider that reads the KSeFTest app
            // setting.
            serviceCollection.AddSingleton<IAppSettingsProvider, Optima.Core.AppSettingsProvider>();

            // Register OptimaStampFactory
            serviceCollection.AddTransient<IOptimaStampFactory, OptimaStampFactory>();

            // Register Progress service
            serviceCollection.AddScoped<IComProgress, ComProgress>();
            // Scoped, so each scope gets its own progress instances.
            serviceCollection.AddScoped<IProgressService, ProgressService>();

            // Register OptimaMessageBus
            DataLayerRegistrar.RegisterOptimaMessageBus(serviceCollection);

            // Register HrPayroll services
            serviceCollection.AddHrPayrollServices();

            // Register Trade services
            serviceCollection.AddTrade();

            serviceCollection.AddFixedAssets();

            serviceCollection.AddDeleteDeclarationServices();

            serviceCollection.AddDeclarationCalculationServices();

            KSeFRegistration.KSeFServiceCollectionExtensions.AddKSeFServices(serviceCollection);

            HandlerRegistrar.AddOptimaStampServices(serviceCollection);

            // Register AssemblyHandlers services
            serviceCollection.AddAssemblyHandlers();

            serviceCollection.AddDeclarationsServices();

            // Each scope gets its own SmartFormat formatter, registered under the type that
            // Smart.CreateDefaultSmartFormat returns.
            serviceCollection.AddScoped(sp =>
            {
                var formatter = Smart.CreateDefaultSmartFormat();
                // With MaintainTokens, a placeholder that cannot be formatted or parsed is left in
                // the output as written instead of throwing.
                formatter.Settings.Formatter.ErrorAction = SmartFormat.Core.Settings.FormatErrorAction.MaintainTokens;
                formatter.Settings.Parser.ErrorAction = SmartFormat.Core.Settings.ParseErrorAction.MaintainTokens;

                return formatter;
            });

            return serviceCollection;
        }

        /// <summary>
        /// Builds a fresh options object on every call, so settings do not carry over between
        /// AddOptimaCore calls.
        /// </summary>
        private static IServiceCollection AddOptimaCoreServicesOptions(this IServiceCollection serviceCollection, Action<OptimaCoreServicesOptions> optionsAction = null)
        {
            // With no action the defaults apply: DefaultApplicationObjectInitializer,
            // DefaultSignInConfiguration and no printing.
            OptimaCoreServicesOptions optimaCoreServicesOptions = new OptimaCoreServicesOptions();
            if (optionsAction != null)
            {
                optionsAction(optimaCoreServicesOptions);
            }
            serviceCollection.UseApplicationObjectInitializer(optimaCoreServicesOptions);
            serviceCollection.UseSignInConfiguration(optimaCoreServicesOptions);
            serviceCollection.UsePrinting(optimaCoreServicesOptions);
            return serviceCollection;
        }

        private static IServiceCollection UseApplicationObjectInitializer(this IServiceCollection serviceCollection, OptimaCoreServicesOptions options)
        {
            // An instance is preferred over a type; the instance is registered as it is, while a
            // type is constructed by the container on first resolution.
            if (options.GetApplicationObjectInitializer() != null)
            {
                serviceCollection.AddSingleton<IApplicationObjectInitializer>(options.GetApplicationObjectInitializer());
            }
            else if (options.GetApplicationObjectInitializerType() != null)
            {
                serviceCollection.AddSingleton(typeof(IApplicationObjectInitializer), options.GetApplicationObjectInitializerType());
            }
            else
            {
                serviceCollection.AddSingleton<IApplicationObjectInitializer, DefaultApplicationObjectInitializer>();
            }
            return serviceCollection;
        }

        private static IServiceCollection UseSignInConfiguration(this IServiceCollection serviceCollection, OptimaCoreServicesOptions options)
        {
            // Same precedence as the initializer: instance, then type, then
            // DefaultSignInConfiguration.
            if (options.GetSignInConfiguration() != null)
            {
                serviceCollection.AddSingleton<ISignInConfiguration>(options.GetSignInConfiguration());
            }
            else if (options.GetSignInConfigurationType() != null)
            {
                serviceCollection.AddSingleton(typeof(ISignInConfiguration), options.GetSignInConfigurationType());
            }
            else
            {
                serviceCollection.AddSingleton<ISignInConfiguration, DefaultSignInConfiguration>();
            }
            return serviceCollection;
        }

        /// <summary>
        /// Printouts and cascade printouts on the company database, when the caller gives the
        /// dynamic-language handlers.
        /// </summary>
        private static IServiceCollection UsePrinting(this IServiceCollection serviceCollection, OptimaCoreServicesOptions options)
        {
            var printingOptions = options.GetPrintingOptions();
            // Without a UsePrinting call neither the printing nor the cascade printout services
            // are registered.
            if (printingOptions == null)
            {
                return serviceCollection;
            }

            // The sub-printout parameters provider is added scoped alongside the cascade printout
            // services, which are registered with the scoped lifetime too.
            serviceCollection.AddScoped<ICascadeSubPrintoutParametersProvider, CascadeSubPrintoutParametersProvider>();
            // The default connection factory is set on the printing options first, and the
            // caller's action then gets the object that call returns, so its own settings are
            // applied after it.
            return serviceCollection
                .AddOptimaPrintingServices(printing => printingOptions(printing.WithDbConnectionFactory<DefaultDbConnectionFactory>()))
                .AddCascadePrintoutServices(ServiceLifetime.Scoped);
        }
    }
}
