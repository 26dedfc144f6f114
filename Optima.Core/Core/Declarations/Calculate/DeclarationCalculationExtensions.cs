/*
 * Registers the declaration calculation services with a dependency injection container and returns
 * the same collection so registrations can be chained. The data helper, calculation helper,
 * calculator and resource service are scoped, so one instance of each is shared within a scope.
 * Every tax-return and advance-payment implementation is transient, so a new instance is built on
 * each resolution.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.AdvancePayments;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Calculate.Services.TaxReturns;

namespace Optima.Core.Declarations.Calculate
{
    public static class DeclarationCalculationExtensions
    {
        public static IServiceCollection AddDeclarationCalculationServices(this IServiceCollection serviceCollection)
        {
            // Scoped lifetime means consumers resolved in the same scope receive the same helper
            // instance.
            serviceCollection.AddScoped<IDeclarationCalculationDataHelper, DeclarationCalculationDataHelper>();
            serviceCollection.AddScoped<IDeclarationCalculationHelper, DeclarationCalculationHelper>();
            serviceCollection.AddScoped<IDeclarationCalculator, DeclarationCalculator>();

            // Transient lifetime means no tax-return instance is shared between consumers, even
            // within one scope.
            serviceCollection.AddTransient<IVatUeTaxReturn, VatUeTaxReturn>();
            serviceCollection.AddTransient<IVat27TaxReturn, Vat27TaxReturn>();
            serviceCollection.AddTransient<IVat9MTaxReturn, Vat9MTaxReturn>();
            serviceCollection.AddTransient<IVat8TaxReturn, Vat8TaxReturn>();
            serviceCollection.AddTransient<IPit36TaxReturn, Pit36TaxReturn>();
            serviceCollection.AddTransient<IPit28TaxReturn, Pit28TaxReturn>();
            serviceCollection.AddTransient<IPit11TaxReturn, Pit11TaxReturn>();
            serviceCollection.AddTransient<IPit8ArTaxReturn, Pit8ArTaxReturn>();
            serviceCollection.AddTransient<IPit4RTaxReturn, Pit4RTaxReturn>();
            serviceCollection.AddTransient<IJpkV7TaxReturn, JpkV7TaxReturn>();
            serviceCollection.AddTransient<IDraTaxReturn, DraTaxReturn>();
            serviceCollection.AddTransient<ICit8TaxReturn, Cit8TaxReturn>();

            // Advance-payment implementations follow the same transient rule as the tax returns
            // above.
            serviceCollection.AddTransient<IPit36AdvancePayment, Pit36AdvancePayment>();
            serviceCollection.AddTransient<IPit28AdvancePayment, Pit28AdvancePayment>();
            serviceCollection.AddTransient<IPit8ArAdvancePayment, Pit8ArAdvancePayment>();
            serviceCollection.AddTransient<IPit4RAdvancePayment, Pit4RAdvancePayment>();
            serviceCollection.AddTransient<ICit8AdvancePayment, Cit8AdvancePayment>();

            serviceCollection.AddScoped<IDeclarationCalculationResourceService, DeclarationCalculationResourceService>();
            return serviceCollection;
        }
    }
}
