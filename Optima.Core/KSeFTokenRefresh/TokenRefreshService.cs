/*
 * Saves, loads and deletes KSeF refresh tokens through a token repository. Each call is scoped to
 * the operator currently logged in to the application.
 */
using System.Threading.Tasks;
using KSeFConnector.ApiKsef.Models.Authorization;
using Optima.Core.KSeF.Token;
using System;
using Optima.Core.Abstractions;

namespace KSeFTokenRefresh {
    internal class TokenRefreshService : KSeFTokenStore.ITokenStore
    {
        private readonly KSeFTokenRepository.ITokenRepository tokenRepository;
        private readonly IOptimaApplication application;
        public TokenRefreshService(KSeFTokenRepository.ITokenRepository tokenRepository, IOptimaApplication application) {
            this.tokenRepository = tokenRepository;
            this.application = application;
        }
        private int GetOperatorId() {
            // The operator id is read on every call, so a login change between calls changes which
            // records are used.
            return application.Login.OperatorID;
        }
        public async Task<TokenInfo> GetToken()
        {
            // The lookup passes only the operator id, with no token type.
            return await tokenRepository.GetTokenInfo(this.GetOperatorId());
        }

        public async Task SaveToken(TokenInfo refreshTokenInfo)
        {
            await tokenRepository.StoreToken(refreshTokenInfo.Token, refreshTokenInfo.ValidUntil, TokenType.Refresh, this.GetOperatorId());                
        }
        public async Task DeleteToken()
        {
            // This removes every refresh token stored for the current operator, not just the
            // latest one.
            await tokenRepository.DeleteAll(TokenType.Refresh, this.GetOperatorId());
        }
    }
}
