using Microsoft.Extensions.DependencyInjection;
using Priteno.Printing.Abstractions.Printouts;
using Priteno.Printing.Cascade.Parameters;

namespace Priteno.Printing.Cascade
{
    public static class DependencyInjection
    {
        /// <summary>
        /// Registers the cascade factory under the caller's lifetime. Its constructor dependencies
        /// must be registered separately.
        /// </summary>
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
