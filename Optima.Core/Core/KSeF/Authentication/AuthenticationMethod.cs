/*
 * Lists three KSeF authentication methods with implicit values 0 to 2.
 */
namespace Optima.Core.KSeF.Authentication
{
    public enum AuthenticationMethod
    {
        QualifiedSignature,
        KSeFCertificate,
        KSeFToken
    }
}
