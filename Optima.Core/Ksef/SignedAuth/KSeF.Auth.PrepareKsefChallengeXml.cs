/*
 * Authenticates a KSeF client with a qualified signature, using the certificate thumbprint stored
 * for the logged-in operator in the configuration database. When an IKsefAuthenticationXmlSigner
 * is registered, signing the authentication XML is delegated to it together with that thumbprint;
 * otherwise the certificate is taken from the certificate store and handed to the client. A
 * missing thumbprint or certificate raises IncorrectKsefConfigurationException, and an
 * unsuccessful authorization result raises InvalidOperationException.
 */
namespace Optima.Ksef.SignedAuth;

using Dapper;
using KSeFConnector;
using KSeFConnector.Common;
using KSeFConnector.ApiKsef.Models.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Services;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;

internal class XmlSignedKsefAuthenticator : KSeFClientInitialization.IClientInitializer
{
    #region Fields

    private readonly ILogger<XmlSignedKsefAuthenticator> _logger;
    private readonly IKsefAuthenticationXmlSigner _authenticationSigner;
    private readonly IOptimaApplication _optimaApplication;
    /// <summary>
    /// Store that covers both the system and the Optima certificate store; it is consulted only
    /// when no custom signer is registered.
    /// </summary>
    private readonly ICertificateStore _certificateStore;
    private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlSignedKsefAuthenticator"/> class.
    /// </summary>
    /// <param name="serviceProvider">Service provider.</param>
    /// <param name="certificateStore">Represents an X.509 certificate store covering both system and Optima store.</param>
    /// <param name="optimaApplication">Optima application.</param>
    /// <param name="optimaDbConnectionFactory">Optima database connection factory.</param>
    public XmlSignedKsefAuthenticator(IServiceProvider serviceProvider,
                                ICertificateStore certificateStore,
                                IOptimaApplication optimaApplication,
                                IOptimaDbConnectionFactory optimaDbConnectionFactory,
                                ILogger<XmlSignedKsefAuthenticator> logger)
    {
        // GetService returns null when no signer is registered, so the signer is optional and its
        // absence selects the certificate-store path in Initialize.
        _authenticationSigner = serviceProvider.GetService<IKsefAuthenticationXmlSigner>();
        _certificateStore = certificateStore;
        _optimaApplication = optimaApplication;
        _optimaDbConnectionFactory = optimaDbConnectionFactory;
        _logger = logger;
    }

    #endregion

    #region Methods


    /// <summary>
    /// Gets certificate thumbprint saved in database.
    /// </summary>
    /// <param name="operatorId">Operator's ID.</param>
    /// <returns>Certificate thumbprint of authentication certificate</returns>
    private async Task<string?> GetCertificateThumbprintFromConfigDatabase(int operatorId)
    {
        using (var connection = _optimaDbConnectionFactory.CreateConfigConnection())
        {
            // The interpolated nameof produces the parameter name @operatorId, which matches the
            // anonymous object's property. QueryFirstAsync throws when no row exists, while a row
            // with a null column yields null.
            var certificate = await connection.QueryFirstAsync<string?>(@$"select Ope_KSeFCertificateThumbprint from cdn.operatorzy where ope_opeid = @{nameof(operatorId)}", new { operatorId = operatorId });

            return certificate;
        }
    }

    public async Task Initialize(Client client)
    {
        var certificateThumbprint = await GetCertificateThumbprintFromConfigDatabase(_optimaApplication.Login.OperatorID);

        // A null thumbprint stops the flow before either signing path runs.
        if (certificateThumbprint == null)
        {
            throw new IncorrectKsefConfigurationException("Current operator is configured to authenticate in KSeF with qualified signature, but certificate thumbprint is not set");
        }

        Result<AuthenticationResponse> authResult;
        // The registered signer takes precedence over the certificate store; the two paths never
        // both run.
        if (_authenticationSigner is not null)
        {
            _logger.LogDebug("IKsefAuthenticationXmlSigner injected - using custom delegate to sign KSeF auth xml");
            // The client supplies the XML document to sign, and the delegate signs it with the
            // operator's thumbprint captured from the enclosing method.
            authResult = await client.AuthorizationWithCustomSignerAsync(async document =>
            {
                return await _authenticationSigner.SignXml(document, certificateThumbprint);
            });
        }
        else
        {
            var certificate = _certificateStore.GetCertificate(certificateThumbprint);
            // A thumbprint that is saved but not present in either store is reported as a
            // configuration problem, not as an authorization failure.
            if (certificate == null)
            {
                throw new IncorrectKsefConfigurationException($"Certificate with thumbprint '{certificateThumbprint}' not found in certificate store.");
            }

            authResult = await client.AuthorizationAsync(certificate);
        }

        if (!authResult.IsSuccess)
        {
            // Message precedence matches the other authenticators: component error, then web
            // service error, then the fixed fallback text.
            var errorMessage = authResult.ComponentError?.Message ?? authResult.WebServiceError?.Message ?? "Unknown authorization error";
            throw new InvalidOperationException($"Authorization failed: {errorMessage}");
        }
    }


    #endregion
}
