/*
 * Asynchronously builds a certificate URL string from invoice XML bytes, a connector client and a
 * configuration DTO.
 */
using System.Threading.Tasks;
using KSeFConnector;
using Optima.Core.KSeF.Configuration;

namespace Optima.Core.KSeF.Offline
{
    public interface IKSeFCertificateUrlGenerator
    {
        Task<string> BuildCertificateUrl(byte[] invoiceXmlBytes, Client client, KSeFConfigurationDto configuration);
    }
}
