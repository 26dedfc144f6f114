/*
 * Asynchronously initializes a given connector client and, unlike the configurator, takes no
 * configuration argument.
 */
using System.Threading.Tasks;

namespace KSeFClientInitialization;

internal interface IClientInitializer
{
    Task Initialize(KSeFConnector.Client client);
}
