// The host's stand-in: the remote declaration calculation the host hands in, on the calculation
// service's stand-in (stubs/DeclarationsApi).
using System.Threading.Tasks;
using Optima.Core.Abstractions;

namespace OptimaCore.Example.Host
{
    public class HostDeclarationsApiService : IDeclarationsApiService
    {
        private readonly DeclarationsCalculationServer server = new DeclarationsCalculationServer();

        public Task<string> Calculate(int declarationType, int declarationVersion, string inputData) =>
            Task.FromResult(server.Calculate(declarationType, declarationVersion, inputData));
    }
}
