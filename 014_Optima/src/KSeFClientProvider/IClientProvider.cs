using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CDNHandl;
using KSeFConnector;
using KSeFConnector.Const;
using KSeFConnector.Entity;
using KSeFConnector.View;
using KSeFConnector2.Providers;
using KSeFConnector2.Utils;
using Microsoft.Extensions.Logging;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Token;
using Optima.Core.KSeF.UpoSigningPrompt;

namespace KSeFClientProvider;

/// <summary>
/// Hands out a shared client holder; ResetClient drops it so the next GetClient builds a fresh one.
/// </summary>
internal interface IClientProvider
{
    Task<KSeFConnection.KSeFClientHolder> GetClient();
    /// <summary>
    /// Call after configuration or token changes so a stale client is not reused.
    /// </summary>
    void ResetClient();
}
