// The host's stand-in: the password of the operator's KSeF certificate, as the operator stored it
// with the host (kept in the stand-in host's configuration store, one key per certificate thumbprint).
using System.Threading.Tasks;
using Optima.Core.KSeF.Authentication;

namespace OptimaCore.Example.Host
{
    public class HostCertificatePasswordProvider : IKSeFCertificatePasswordProvider
    {
        private static string Key(string thumbprint) => "KSeFCertificatePassword/" + thumbprint.ToUpperInvariant();

        /// <summary>The operator stores the password of a certificate with the host.</summary>
        public static void Store(string thumbprint, string password) => HostStore.Configuration[Key(thumbprint)] = password;

        public Task<string> GetKsefCertificatePassword(string thumbprint)
        {
            HostStore.Configuration.TryGetValue(Key(thumbprint), out var password);
            return Task.FromResult(password);
        }
    }
}
