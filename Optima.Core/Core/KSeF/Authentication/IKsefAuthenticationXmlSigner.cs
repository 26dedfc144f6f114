/*
 * Declares asynchronous signing of an authentication XDocument with the certificate named by
 * thumbprint, returning the result as a string.
 */
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Optima.Core.KSeF.Authentication
{
    public interface IKsefAuthenticationXmlSigner
    {
        Task<string> SignXml(XDocument xmlAuthXml, string certificateThumbprint);
    }
}
