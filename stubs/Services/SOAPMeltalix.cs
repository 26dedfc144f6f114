// Stand-in for the program's SOAP invoice service proxy (a WCF client of the online invoice
// service): a session key and the service's calls, served by MeltalixService from its own store
// at the address of the program's setting MeltalixServiceUrl.
namespace Meltalix.Business.ExternalApi
{
    using System.Configuration;

    public class SOAPMeltalix
    {
        public MeltalixService Service { get; } = new MeltalixService(ConfigurationManager.AppSettings["MeltalixServiceUrl"]);

        /// <summary>
        /// Opens a session of the service; its calls take the key.
        /// </summary>
        public string GetSessionKey()
        {
            return Service.OpenSession();
        }
    }
}
