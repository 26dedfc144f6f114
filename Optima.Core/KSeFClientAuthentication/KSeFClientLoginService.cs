/*
 * Logs a KSeF client in. It resolves an authenticator from the service provider according to the
 * configured authentication method, runs its Initialize on the client, and then stores the
 * client's refresh token in the token store. The save happens only after Initialize completes, so
 * if initialization throws, no token is written.
 */
using System;
using System.Threading.Tasks;
using KSeFClientConfiguration;
using KSeFClientInitialization;
using KSeFConnector;
using KSeFTokenStore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Core.KSeF.Authentication;
using Optima.Core.KSeF.Configuration;
using Optima.Ksef.CertificateAuth;
using Optima.Ksef.SignedAuth;
using Optima.Ksef.TokenAuth;

namespace KSeFClientAuthentication
{
    internal class KSeFClientLoginService : IClientConfigurator
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ITokenStore _tokenStore;
        private readonly ILogger<KSeFClientLoginService> _logger;

        public KSeFClientLoginService(
            IServiceProvider serviceProvider,
            ITokenStore tokenStore,
            ILogger<KSeFClientLoginService> logger)
        {
            _serviceProvider = serviceProvider;
            _tokenStore = tokenStore;
            _logger = logger;
        }

        public async Task Configure(Client client, KSeFConfigurationDto configurationDto)
        {
            // Each authenticator is resolved from the container when needed, and
            // GetRequiredService throws if the type is not registered. A method outside the three
            // listed raises NotSupportedException before anything is logged.
            IClientInitializer authService = configurationDto.AuthenticationMethod switch
            {
                AuthenticationMethod.QualifiedSignature =>
                    _serviceProvider.GetRequiredService<XmlSignedKsefAuthenticator>(),

                AuthenticationMethod.KSeFToken =>
                    _serviceProvider.GetRequiredService<TokenKsefAuthenticator>(),

                AuthenticationMethod.KSeFCertificate =>
                    _serviceProvider.GetRequiredService<CertificateKsefAuthenticator>(),

                _ => throw new NotSupportedException(
                    $"Unsupported authentication method: {configurationDto.AuthenticationMethod}")
            };

            _logger.LogInformation(
                "Authenticating KSeF client with method: {AuthMethod}",
                configurationDto.AuthenticationMethod.ToString());

            await authService.Initialize(client);

            // The refresh token is read from the client after Initialize, so it reflects the state
            // the authenticator left on the client.
            await _tokenStore.SaveToken(client.CurrentRefreshToken);
        }
    }
}
