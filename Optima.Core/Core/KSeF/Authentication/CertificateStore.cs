/*
 * Looks up a certificate by thumbprint in the current user's personal store, opened read-only and
 * closed on exit, and returns the first match or null when none is found.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Optima.Core.KSeF.Authentication
{
    public class CertificateStore : ICertificateStore
    {
        public X509Certificate2 GetCertificate(string thumbprint)
        {
            using (var store = new X509Store(StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);

                // With validOnly set to false, expired or untrusted certificates are returned as
                // well.
                var certificates = store.Certificates.Find(
                    X509FindType.FindByThumbprint,
                    thumbprint,
                    false);

                return certificates.OfType<X509Certificate2>().FirstOrDefault();
            }
        }
    }
}
