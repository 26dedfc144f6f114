/*
 * Asynchronously supplies the KSeF configuration DTO and takes no arguments.
 */
using System.Threading.Tasks;
using Optima.Core.KSeF.Configuration;

namespace KSeFConfigurationProvision;

internal interface IConfigurationProvider
{
    Task<KSeFConfigurationDto> GetConfiguration();
}
