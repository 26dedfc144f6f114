using Microsoft.Extensions.DependencyInjection;
using Optima.Core.FixedAssets.Depreciation.Generators;
using Optima.Core.FixedAssets.Resources;

namespace Optima.Core.FixedAssets
{
    public static class FixedAssetsServiceCollectionExtensions
    {
        /// <summary>
        /// The generators keep one asset's state in fields while they run, so each resolution gets
        /// its own.
        /// </summary>
        public static IServiceCollection AddFixedAssets(this IServiceCollection services)
        {
            services.AddScoped<FixedAssetsResourceWrapper>();
            services.AddTransient<IDepreciationPlanGenerator, DepreciationPlanGenerator>();
            services.AddTransient<IDepreciationDocumentGenerator, DepreciationDocumentGenerator>();
            services.AddTransient<IFixedAssetsService, FixedAssetsService>();
            return services;
        }
    }
}
