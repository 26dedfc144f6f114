/*
 * Registers the declaration services in a dependency injection container and returns the same
 * collection so calls can be chained. The database context, the save and elements services, the
 * two data helpers and the flow manager are scoped, so code running in one scope shares one
 * instance of each. The builders, factory and header service are transient, so each resolution
 * gets a new instance. The PIT-11 v29 registrations are then added through their own extension
 * method.
 */
using Optima.Core.DeclarationsService.CalculateInputData.Builders;
using Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29;
using Optima.Core.DeclarationsService.CalculateInputData.Helpers;
using Optima.Core.DeclarationsService.CalculateInputData.Services;
using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Microsoft.Extensions.DependencyInjection;

namespace Optima.Core.DeclarationsService;

public static class DeclarationsServiceExtensions
{
    public static IServiceCollection AddDeclarationsServices(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddScoped<ISaveDeclarationService, SaveDeclarationService>();
        serviceCollection.AddScoped<IDeclarationsDbContext, DeclarationsDbContext>();
        serviceCollection.AddScoped<IDeclarationElementsService, DeclarationElementsService>();

        serviceCollection.AddScoped<ITaxpayerDataHelper, TaxpayerDataHelper>();
        serviceCollection.AddScoped<ICompanyDataHelper, CompanyDataHelper>();


        serviceCollection.AddScoped<IDeclarationsDataFlowManager, DeclarationsDataFlowManager>();


        serviceCollection.AddTransient<IInputDataBuildingService, InputDataBuildingService>();
        serviceCollection.AddTransient<IDeclarationBuilderFactory, DeclarationBuilderFactory>();
        serviceCollection.AddTransient<IHeaderService, HeaderService>();
        // This class is registered under its own concrete type rather than an interface, so
        // consumers must ask for this type to receive it.
        serviceCollection.AddTransient<Optima.Core.DeclarationsService.DeclarationsDbServices.DeklNag>();

        serviceCollection.AddPit11V29Services();
        return serviceCollection;
    }
}
