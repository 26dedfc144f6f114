/*
 * Registers the EAN generator and the product service as scoped, so a product service resolves its
 * EAN generator from the same scope.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Trade.Ean;

namespace Optima.Core.Trade
{
    public static class TradeServiceCollectionExtensions
    {
        public static IServiceCollection AddTrade(this IServiceCollection services)
        {
            services.AddScoped<IOptimaMultiEan,OptimaMultiEan>();
            services.AddScoped<IProductService, ProductService>();
            return services;
        }
    }
}
