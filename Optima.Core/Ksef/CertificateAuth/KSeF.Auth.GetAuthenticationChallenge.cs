/*
 * Authenticates a KSeF client for the logged-in operator with a certificate and private key stored
 * in that operator's row of the configuration database. Initialize loads the pair through
 * GetCertificatePairFromConfigDatabase, asks the password provider for the password keyed by the
 * certificate thumbprint, and passes certificate, key and password to the client as Base64
 * strings. Missing configuration raises IncorrectKsefConfigurationException, while an unsuccessful
 * authentication result raises InvalidOperationException.
 */
namespace Optima.Ksef.CertificateAuth;

using Dapper;
using KSeFConnector;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Services;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

internal class CertificateKsefAuthenticator : KSeFClientInitialization.IClientInitializer
{
    #region Fields

    private readonly IKSeFCertificatePasswordProvider _certificatePasswordProvider;
    private readonly IOptimaApplication _optimaApplication;
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CertificateKsefAuthenticator"/> class.
    /// </summary>
    /// <param name="certificatePasswordProvider">KSeF certificate password provider.</param>
    /// <param name="optimaApplication">Optima application.</param>
    /// <param name="optimaDbConnectionFactory">Optima database connection factory.</param>
    public CertificateKsefAuthenticator(IKSeFCertificatePasswordProvider certificatePasswordProvider,
        IOptimaApplication optimaApplication,
        IOptimaDbConnectionFactory optimaDbConnectionFactory)
    {
        _certificatePasswordProvider = certificatePasswordProvider;
        _optimaApplication = optimaApplication;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Conducts authentication flow.
    /// </summary>
    public async Task Initialize(Client client)
    {
        var operatorId = _optimaApplication.Login.OperatorID;
        // The nullable tuple is null when the operator row is absent or either column is null, and
        // the ?? turns that into a configuration exception before any password lookup or network
        // call.
        var certificateKeyPair = await GetCertificatePairFromConfigDatabase(operatorId) ?? throw new IncorrectKsefConfigurationException("Current operator is configured to authenticate in KSeF with certificate, but certificate is not set in the database");
        // The raw bytes are loaded only to compute the thumbprint, which selects the password.
        var certificate = new X509Certificate2(certificateKeyPair.certificate);
        var certificatePassword = await _certificatePasswordProvider.GetKsefCertificatePassword(certificate.Thumbprint);
        // The same certificate bytes are Base64-encoded along with the key, because the client
        // call takes strings rather than byte arrays.
        var encodedCertificate = Convert.ToBase64String(certificateKeyPair.certificate);
        var encodedKey = Convert.ToBase64String(certificateKeyPair.key);
        var authResult = await client.AuthorizationWithKsefCertAsync(encodedCertificate, encodedKey, certificatePassword);

        if (!authResult.IsSuccess)
        {
            // A component error message wins over a web service error message; the fixed text is
            // used only when neither is present.
            var errorMessage = authResult.ComponentError?.Message ?? authResult.WebServiceError?.Message ?? "Unknown authentication error";
            throw new InvalidOperationException($"Authentication failed: {errorMessage}");
        }
    }

    /// <summary>
    /// Gets certificate pair saved in database.
    /// </summary>
    /// <param name="operatorId">Operator ID.</param>
    /// <returns>Certificate pair.</returns>
    private async Task<(byte[] certificate, byte[] key)?> GetCertificatePairFromConfigDatabase(int operatorId)
    {
        using (var connection = _optimaDbConnectionFactory.CreateConfigConnection())
        {
            // Dapper maps value tuples by column position, so the SELECT order must stay
            // certificate first, key second. With no matching row, QueryFirstOrDefaultAsync yields
            // the default tuple with both members null.
            var certificate = await connection.QueryFirstOrDefaultAsync<(byte[] Certificate, byte[] CertKey)>(
                @"SELECT Ope_KSeFCertificate as Certificate, Ope_KSeFCertificateKey as CertKey 
                  FROM CDN.Operatorzy 
                  WHERE Ope_OpeID = @operatorId", new { operatorId = operatorId });

            // A single null member makes the pair unusable, so both the no-row case and a
            // half-filled row return null.
            if (certificate.Certificate is null || certificate.CertKey is null)
                return null;

            return (certificate.Certificate, certificate.CertKey);
        }
    }

    #endregion
}
