/*
 * Registers CascadePrintoutFactory as the IPrintoutFactory for CascadePrintoutParameters with the
 * lifetime the caller picks. It uses Add, not TryAdd, so calling it twice registers the same
 * service type twice.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Cascade.Parameters;

namespace Optima.Printing.Cascade
{
    public static class DependencyInjection
    {
        public static IServiceCollection AddCascadePrintoutServices(this IServiceCollection services,
            ServiceLifetime serviceLifetime)
        {
            ServiceDescriptor serviceDescriptor = new ServiceDescriptor(typeof(IPrintoutFactory<CascadePrintoutParameters>),
                typeof(CascadePrintoutFactory), serviceLifetime);

            services.Add(serviceDescriptor);

            return services;
        }
    }
}
