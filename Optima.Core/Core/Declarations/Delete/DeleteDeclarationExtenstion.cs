/*
 * Registers the declaration-deletion service as scoped and returns the collection for chaining.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Declarations.Delete;

namespace Optima.Core.Declarations.Delete
{
    public static class DeleteDeclarationExtenstion
    {
        public static IServiceCollection AddDeleteDeclarationServices(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddScoped<IDeleteDeclarationService, DeleteDeclarationService>();

            return serviceCollection;
        }
    }
}
