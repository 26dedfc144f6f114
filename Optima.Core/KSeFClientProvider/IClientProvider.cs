/*
 * Supplies a client holder asynchronously, while ResetClient is synchronous and returns nothing.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using KSeFConnector;
using KSeFConnector.Entity;
using Microsoft.Extensions.Logging;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Token;

namespace KSeFClientProvider;

internal interface IClientProvider
{
    Task<KSeFConnection.KSeFClientHolder> GetClient();
    void ResetClient();
}
