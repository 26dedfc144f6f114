using CommandHandlers;
using DeclarationValidation;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Declarations.Dra.Subservices;
using Optima.Core.Declarations.Edeclaration.Checkers;
using Optima.Core.Declarations.Lock.Resources;

namespace Optima.Core.AssemblyHandlers
{
    /// <summary>
    /// Registers the declaration command handlers of this assembly.
    /// </summary>
    public static class AssemblyHandlersExtension
    {
        /// <summary>
        /// Each registration is scoped, so one instance is shared per scope. The collection is
        /// returned to allow chaining.
        /// </summary>
        public static IServiceCollection AddAssemblyHandlers(this IServiceCollection serviceCollection)
        {
            // The handler is resolved through IDeclarationOperation, so consumers must ask for
            // that interface.
            serviceCollection.AddScoped<DeclarationOperations.IDeclarationOperation, EdeclarationCommandHandler>();
            serviceCollection.AddScoped<IDocumentValidator, DocumentValidator>();
            serviceCollection.AddScoped<IEdeclarationAccessChecker, EdeclarationAccessChecker>();
            serviceCollection.AddScoped<ISendToZusService, DeclarationZusSender>();
            serviceCollection.AddScoped<IDeclarationLockResourceService, DeclarationLockResourceService>();
            return serviceCollection;
        }
    }
}
