/*
 * Stores, reads and clears the KSeF token of the operator who is currently logged in, keyed by the
 * login's OperatorID through the token repository.
 */
using KSeFTokenRepository;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Services;
using Optima.Core.KSeF.Token;
using System;
using System.Threading.Tasks;

namespace KSeFTokens
{
    internal class KSeFTokenService : IKSeFTokenService
    {
        private readonly ITokenRepository _kSeFTokenUow;
        private readonly IOptimaApplication _optimaApplication;

        public KSeFTokenService(ITokenRepository kSeFTokenUow, IOptimaApplication optimaApplication)
        {
            _kSeFTokenUow = kSeFTokenUow;
            _optimaApplication = optimaApplication;
        }

        public async Task<string> GetKSeFToken()
        {
            return await _kSeFTokenUow.GetTokenValue(_optimaApplication.Login.OperatorID);
        }

        /// <summary>
        /// DateTime.MaxValue is passed as the expiry, so the stored token carries no practical
        /// expiry date.
        /// </summary>
        public async Task AddOrUpdate(string ksefToken)
        {
            await _kSeFTokenUow.StoreToken(ksefToken, DateTime.MaxValue, TokenType.KSeFToken, _optimaApplication.Login.OperatorID);
        }

        /// <summary>
        /// Removal covers only KSeF-type tokens that belong to the current operator.
        /// </summary>
        public async Task DeleteAll()
        {
            await _kSeFTokenUow.DeleteAll(TokenType.KSeFToken, _optimaApplication.Login.OperatorID);
        }
    }
}
