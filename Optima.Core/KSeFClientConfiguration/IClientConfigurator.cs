/*
 * Asynchronously configures a connector client from a KSeF configuration DTO.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CDNDeklaracje;
using Optima.Core.KSeF.Configuration;

namespace KSeFClientConfiguration;

internal interface IClientConfigurator
{
    Task Configure(KSeFConnector.Client client, KSeFConfigurationDto configuration);
}
