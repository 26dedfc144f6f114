/*
 * Authenticates a KSeF client with a token obtained from the token service, rejecting a missing
 * token as a configuration error and turning an unsuccessful authorization result into an
 * exception.
 */
namespace Optima.Ksef.TokenAuth;

using KSeFConnector;
using Optima.Core.KSeF.Configuration;
using Optima.Core.KSeF.Services;
using System;
using System.Threading.Tasks;

/// <summary>
/// Represents authentication process with token.
/// </summary>
internal class TokenKsefAuthenticator : KSeFClientInitialization.IClientInitializer
{
    #region Fields

    private readonly IKSeFTokenService _tokenService;

    #endregion

    #region Constructors

    public TokenKsefAuthenticator(IKSeFTokenService tokenService)
    {
        _tokenService = tokenService;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Controll authentication process.
    /// </summary>
    public async Task Initialize(Client client)
    {
        var ksefToken = await _tokenService.GetKSeFToken();
        // Null and empty are treated alike, so either one yields the configuration exception
        // instead of a call to the service.
        if (string.IsNullOrEmpty(ksefToken))
        {
            throw new IncorrectKsefConfigurationException("There is no KSeF token saved for authentication");
        }

        var authResult = await client.AuthorizationWithKsefTokenAsync(ksefToken);

        if (!authResult.IsSuccess)
        {
            // The component error is preferred over the web service error, and the fallback text
            // is used only when both are absent.
            var errorMessage = authResult.ComponentError?.Message ?? authResult.WebServiceError?.Message ?? "Unknown  error";
            throw new InvalidOperationException("Authentication failed: " + errorMessage);
        }
    }

    #endregion
}
