/*
 * Keeps a connector Client paired with a KSeF configuration DTO and hands both back unchanged
 * through accessor methods. The holder is visible only inside its own assembly.
 */
using KSeFConnector;
using Optima.Core.KSeF.Configuration;

namespace KSeFConnection
{
    internal class KSeFClientHolder
    {
        private readonly Client _client;
        private readonly KSeFConfigurationDto _configuration;

        public KSeFClientHolder(
          Client client,
          KSeFConfigurationDto configuration)
        {
            this._client = client;
            this._configuration = configuration;
        }

        public Client Client() => this._client;

        public KSeFConfigurationDto Configuration() => this._configuration;
    }
}
