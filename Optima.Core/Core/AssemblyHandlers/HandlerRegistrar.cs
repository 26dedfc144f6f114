using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Common.OptimaStampObject;

namespace Optima.Core.AssemblyHandlers
{
    /// <summary>
    /// Registers the stamp (operator and time of a change) for those that take one directly; the
    /// database contexts make theirs with IOptimaStampFactory.
    /// </summary>
    public static class HandlerRegistrar
    {
        public static void AddOptimaStampServices(IServiceCollection serviceCollection)
        {
            serviceCollection.AddTransient<IOptimaStamp, OptimaStamp>();
        }
    }
}
