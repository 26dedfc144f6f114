/*
 * Maps each interface used to build input data for this form version (builder, attachment,
 * loading, scanning, checking and a set of processors) to one concrete class in a dependency
 * injection container. Host code calls the extension once on its service collection before
 * building the provider, and consumers then request an interface and receive the class mapped to
 * it.
 */
using Microsoft.Extensions.DependencyInjection;
using Pit11InputData;

namespace Optima.Core.DeclarationsService.CalculateInputData.Builders.Pit11V29
{
    /// <summary>
    /// Extension methods must live in a non-generic static class, which is why this type is static.
    /// </summary>
    public static class Pit11V29ServiceExtensions
    {
        /// <summary>
        /// Registers the services for this form version; every registration is scoped, so one
        /// instance of each is shared within a scope.
        /// </summary>
        public static IServiceCollection AddPit11V29Services(this IServiceCollection serviceCollection)
        {
            // Each interface is registered once in this method, so the order of these lines does
            // not change which class is resolved. Registering one of them again later would make
            // that later mapping win when a single instance is requested.
            serviceCollection.AddScoped<IPitRAttachment, PitRAttachmentBuilder>();
            serviceCollection.AddScoped<IPit11V29Builder, Pit11V29Builder>();
            serviceCollection.AddScoped<IPit11PayoutsLoader, Pit11PayoutsLoader>();
            serviceCollection.AddScoped<IPit11ScanService, Pit11ScanService>();
            serviceCollection.AddScoped<IPit11PayoutsProcessor, Pit11PayoutsProcessor>();
            serviceCollection.AddScoped<IPit11IncomeAdjuster, Pit11IncomeAdjuster>();
            serviceCollection.AddScoped<IPit11PostProcessor, Pit11PostProcessor>();
            serviceCollection.AddScoped<IPit11PitRAttachmentService, Pit11PitRAttachmentService>();
            serviceCollection.AddScoped<IPit11OthersPayoutProcessor, Pit11OthersPayoutProcessor>();
            serviceCollection.AddScoped<IPit11Checker, Pit11Checker>();
            serviceCollection.AddScoped<IPit11StandardPayoutTypesProcessor, Pit11StandardPayoutTypesProcessor>();
            serviceCollection.AddScoped<IPit11ExemptProcessor, Pit11ExemptProcessor>();
            serviceCollection.AddScoped<IPit11BasisTaxProcessor, Pit11BasisTaxProcessor>();
            serviceCollection.AddScoped<IPit11MaternityBenefitsProcessor, Pit11MaternityBenefitsProcessor>();
            serviceCollection.AddScoped<IPit11Position1Processor, Pit11Position1Processor>();
            serviceCollection.AddScoped<IPit11Under26LimitProcessor, Pit11Under26LimitProcessor>();
            serviceCollection.AddScoped<IPit11RetirementProcessor, Pit11RetirementProcessor>();
            serviceCollection.AddScoped<IPit11StandardEmploymentProcessor, Pit11StandardEmploymentProcessor>();

            // Returns the same collection so calls can be chained.
            return serviceCollection;
        }
    }
}
