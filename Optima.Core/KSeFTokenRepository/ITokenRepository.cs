/*
 * Persists tokens keyed by an integer id. It reads a token value or a TokenInfo, stores a token
 * with its validity time and type, and deletes all tokens of one type for an id.
 */
using System;
using System.Threading.Tasks;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFConnector.Entity;
using Microsoft.Extensions.Logging;
using Optima.Core.KSeF.Token;

namespace KSeFTokenRepository;

internal interface ITokenRepository
{
    Task<string> GetTokenValue(int id);
    Task<TokenInfo> GetTokenInfo(int id);
    Task StoreToken(string token, DateTime validUntil, TokenType tokenType, int id);
    Task DeleteAll(TokenType tokenType, int id);
}
