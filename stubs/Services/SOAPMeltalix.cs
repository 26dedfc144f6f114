// Stand-in for the program's SOAP invoice service proxy (a WCF client of the online invoice
// service): a session key and the service's calls, served by MeltalixService from its own store.
namespace Meltalix.Business.ExternalApi
{
    public class SOAPMeltalix
    {
        public MeltalixService Service { get; } = new MeltalixService();

        /// <summary>
        /// Opens a session of the service; its calls take the key.
        /// </summary>
        public string GetSessionKey()
        {
            return Service.OpenSession();
        }
    }
}
