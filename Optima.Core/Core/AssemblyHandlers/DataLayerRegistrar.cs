using GenerationErrors;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Declarations;
using ReceiveMessages;
using SendMessages;

namespace Optima.Core.AssemblyHandlers
{
    /// <summary>
    /// Registers the factories of the e-declaration result messages.
    /// </summary>
    public static class DataLayerRegistrar
    {
        public static void RegisterOptimaMessageBus(IServiceCollection serviceCollection)
        {
            serviceCollection.AddScoped<IDeclarationMessageFactory, DeclarationMessageFactory>();
            // These factories are registered by their concrete class, so they can only be resolved
            // by that class.
            serviceCollection.AddScoped<ErrorMessageFactory>();
            serviceCollection.AddScoped<SendMessageFactory>();
            serviceCollection.AddScoped<ReceiveMessageFactory>();
        }
    }
}
