using KSeFConnector2.Extensions;
using System.Threading.Tasks;
using KSeFConnector2.Providers;
using KSeFConnector2.Utils;
using Microsoft.Extensions.Logging;
using CDNDeklaracje;
using Optima.Core.KSeF.Configuration;

namespace KSeFClientConfiguration;

/// <summary>
/// Applies configuration values to a client; expected to run before the client sends requests.
/// </summary>
internal interface IClientConfigurator
{
    Task Configure(KSeFConnector.Client client, KSeFConfigurationDto configuration);
}
