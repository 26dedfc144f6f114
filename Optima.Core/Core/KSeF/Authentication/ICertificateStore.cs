/*
 * Declares a synchronous lookup of an X509Certificate2 by thumbprint.
 */
using System.Security.Cryptography.X509Certificates;

namespace Optima.Core.KSeF.Authentication
{
    public interface ICertificateStore
    {
        X509Certificate2 GetCertificate(string thumbprint);
    }
}
