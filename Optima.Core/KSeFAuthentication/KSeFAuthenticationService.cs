/*
 * Checks whether the KSeF client from the client provider holds usable tokens, and tries one
 * access-token refresh when only a refresh token is present. It also lets callers reset the cached
 * client and delete stored refresh tokens, both handled by the injected collaborators.
 * Authentication problems come back as failed results rather than exceptions.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Optima.Results;

namespace KSeFAuthentication   {
    internal class KSeFAuthenticationService : Optima.Core.KSeF.Services.IKSeFAuthenticationService
    {
           private readonly KSeFClientProvider.IClientProvider clientProvider;
        private readonly KSeFTokenStore.ITokenStore tokenStore;
        private readonly Microsoft.Extensions.Logging.ILogger<KSeFAuthenticationService> logger;
        public KSeFAuthenticationService(KSeFClientProvider.IClientProvider clientProvider, Microsoft.Extensions.Logging.ILogger<KSeFAuthenticationService> logger, KSeFTokenStore.ITokenStore tokenStore) {
            this.clientProvider = clientProvider;
            this.logger = logger;
            this.tokenStore = tokenStore;
        }

        /// <summary>
        /// The order of checks matters. A missing refresh token fails at once. An existing access
        /// token succeeds without any server call. Otherwise one refresh is attempted, and it
        /// succeeds only if the response is successful and carries a non-empty access token.
        /// </summary>
        public async Task<Result> IsAuthenticated() {
            try {
                  KSeFConnector.Client client = (await clientProvider.GetClient()).Client();
                if (client.CurrentRefreshToken == null) {
                    return Result.Fail("Failed to get refresh token from KSeF server");
                }
                if (client.CurrentAccessToken != null)
                {
                    return Result.Ok();
                }
                KSeFConnector.Common.Result<KSeFConnector.ApiKsef.Models.Authorization.RefreshTokenResponse> refreshResult = await client.AccessTokenRefreshAsync(client.CurrentRefreshToken.Token);
                if (refreshResult.IsSuccess && !string.IsNullOrEmpty(refreshResult.Value.AccessToken.Token))
                {
                    return Result.Ok();
                }
                return Result.Fail("Failed to get access token from KSeF server");
            }
            catch (Exception ex) {
                // Any exception is logged and turned into a failed result with the exception's
                // message, so this method never throws to its caller. This includes exceptions
                // from obtaining the client.
                logger.LogError(ex, "KSeF authentication failed");
                return Result.Fail(ex.Message);
            }
        }

        public Task ResetClient()
        {
            // The provider's reset is synchronous, so an already completed task is returned.
            this.clientProvider.ResetClient();
            return Task.CompletedTask;
        }

        public async Task ClearRefreshTokens() {
            await this.tokenStore.DeleteToken();
        }
    }
}
