/*
 * Declares asynchronous retrieval of a KSeF certificate password by certificate thumbprint.
 */
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Authentication
{
    public interface IKSeFCertificatePasswordProvider
    {
        Task<string> GetKsefCertificatePassword(string thumbprint);
    }
}
