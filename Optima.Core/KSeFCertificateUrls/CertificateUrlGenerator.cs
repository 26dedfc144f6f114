using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dapper;
using KSeFConnector;
using KSeFConnector.Entity.Enums;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Offline;

namespace KSeFCertificateUrls;

/// <summary>
/// Builds the certificate link (QR code II) of an invoice issued offline: the context, the seller,
/// the serial number of the operator's KSeF certificate and the invoice's SHA-256, signed with the
/// certificate's private key.
/// </summary>
internal class CertificateUrlGenerator : IKSeFCertificateUrlGenerator
{
    private readonly IOptimaApplication _optimaApplication;
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
    private readonly IServiceProvider _serviceProvider;

    public CertificateUrlGenerator(IOptimaApplication optimaApplication, IOptimaDbConnectionFactory optimaDbConnectionFactory, IServiceProvider serviceProvider)
    {
        _optimaApplication = optimaApplication;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
        _serviceProvider = serviceProvider;
    }

    public async Task<string> BuildCertificateUrl(byte[] invoiceXmlBytes, Client client, KSeFConfigurationDto configuration)
    {
        // Read for every call, so each link costs one database read and one password request.
        var certificate = await GetSigningCertificate();
        // Elements are matched by local name, so any schema namespace works. The NIP is the first
        // one under the first Podmiot1, and First throws if either element is absent.
        var sellerNip = XDocument.Load(new MemoryStream(invoiceXmlBytes)).Descendants()
            .First(e => e.Name.LocalName == "Podmiot1").Descendants().First(e => e.Name.LocalName == "NIP").Value;

        // The hash covers the exact bytes passed in. The invoice must be sent byte for byte as
        // hashed, or the link no longer matches it.
        var path = $"{Host(configuration.ConnectionMode)}/certificate/{configuration.AuthenticationContextIdType}/{configuration.AuthenticationContextId}/{sellerNip}/{certificate.SerialNumber}/{Base64Url(Sha256(invoiceXmlBytes))}";
        using (var key = certificate.GetRSAPrivateKey())
        {
            return $"https://{path}/{Base64Url(SignPss(key, Encoding.UTF8.GetBytes(path)))}";
        }
    }

    /// <summary>
    /// RSASSA-PSS with SHA-256 (MGF1-SHA-256, 32-byte salt), as the link requires. Where the
    /// platform's RSA has no PSS padding (Mono), the signature is made from the key itself
    /// (RFC 8017, 8.1.1 and 9.1.1).
    /// </summary>
    private static byte[] SignPss(RSA key, byte[] data)
    {
        // Only a CryptographicException switches to the manual encoding below; any other exception
        // propagates.
        try
        {
            return key.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        }
        catch (CryptographicException)
        {
            // Needs the private exponent, which is why the key is loaded as Exportable.
            var parameters = key.ExportParameters(true);
            var modulus = ToInteger(parameters.Modulus);
            // emBits is the modulus bit length minus one. A 2048-bit modulus gives emBits 2047 and
            // emLength 256.
            var emBits = (int)Math.Ceiling(BigInteger.Log(modulus, 2)) - 1;
            var emLength = (emBits + 7) / 8;
            var salt = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }

            // M' is eight zero bytes, then the message hash, then the salt.
            var h = Sha256(new byte[8].Concat(Sha256(data)).Concat(salt).ToArray());
            // DB is zero padding, 0x01, then the salt. With emLength 256 it is 223 bytes, with
            // 0x01 at index 190.
            var db = new byte[emLength - h.Length - 1];
            db[db.Length - salt.Length - 1] = 0x01;
            salt.CopyTo(db, db.Length - salt.Length);
            var mask = Mgf1(h, db.Length);
            for (var i = 0; i < db.Length; i++)
                db[i] ^= mask[i];
            // Clears the top 8*emLength-emBits bits so the encoded value stays below the modulus.
            // For 2048 bits the mask is 0x7F.
            db[0] &= (byte)(0xFF >> (8 * emLength - emBits));

            // BigInteger bytes are little-endian, so they are reversed to big-endian and the
            // leading zeros, sign byte included, are dropped.
            var signature = BigInteger.ModPow(ToInteger(db.Concat(h).Concat(new byte[] { 0xBC }).ToArray()), ToInteger(parameters.D), modulus)
                .ToByteArray().AsEnumerable().Reverse().SkipWhile(b => b == 0).ToArray();
            // Left-padded with zeros to the modulus length, which is the fixed length of an RSA
            // signature.
            return new byte[parameters.Modulus.Length - signature.Length].Concat(signature).ToArray();
        }
    }

    private static byte[] Mgf1(byte[] seed, int length)
    {
        var mask = new byte[0];
        for (var counter = 0; mask.Length < length; counter++)
            mask = mask.Concat(Sha256(seed.Concat(Enumerable.Reverse(BitConverter.GetBytes(counter))).ToArray())).ToArray();
        return mask.Take(length).ToArray();
    }

    /// <summary>
    /// The appended zero byte keeps a set high bit from making the number negative.
    /// </summary>
    private static BigInteger ToInteger(byte[] bigEndian) => new BigInteger(Enumerable.Reverse(bigEndian).Concat(new byte[] { 0 }).ToArray());

    /// <summary>
    /// The operator's KSeF certificate with its private key, opened with the password the
    /// host's certificate password provider gives for it.
    /// </summary>
    private async Task<X509Certificate2> GetSigningCertificate()
    {
        using (var connection = _optimaDbConnectionFactory.CreateConfigConnection())
        {
            var stored = await connection.QueryFirstOrDefaultAsync<(byte[] Certificate, byte[] CertKey)>(
                @"SELECT Ope_KSeFCertificate as Certificate, Ope_KSeFCertificateKey as CertKey 
                  FROM CDN.Operatorzy 
                  WHERE Ope_OpeID = @operatorId", new { operatorId = _optimaApplication.Login.OperatorID });
            // With no operator row the tuple is default, both fields null, and this gives the same
            // error.
            if (stored.Certificate is null || stored.CertKey is null)
                throw new IncorrectKsefConfigurationException("Current operator has no KSeF certificate to sign the offline certificate link");

            var passwordProvider = _serviceProvider.GetService<IKSeFCertificatePasswordProvider>()
                ?? throw new IncorrectKsefConfigurationException("No KSeF certificate password provider is registered");
            // The thumbprint of the public certificate is the key the password is looked up by.
            var password = await passwordProvider.GetKsefCertificatePassword(new X509Certificate2(stored.Certificate).Thumbprint);
            return new X509Certificate2(stored.CertKey, password, X509KeyStorageFlags.Exportable);
        }
    }

    /// <summary>
    /// Any mode other than Production and Demo goes to the test host.
    /// </summary>
    private static string Host(ConnectionMode connectionMode) => connectionMode switch
    {
        ConnectionMode.Production => "qr.ksef.mf.gov.pl",
        ConnectionMode.Demo => "qr-demo.ksef.mf.gov.pl",
        _ => "qr-test.ksef.mf.gov.pl"
    };

    private static byte[] Sha256(byte[] content)
    {
        using (var sha = SHA256.Create())
        {
            return sha.ComputeHash(content);
        }
    }

    /// <summary>
    /// Base64url without padding: '+' becomes '-', '/' becomes '_', and trailing '=' is removed.
    /// </summary>
    private static string Base64Url(byte[] value) => Convert.ToBase64String(value).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
