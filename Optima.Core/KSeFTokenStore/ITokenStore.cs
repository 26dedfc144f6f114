/*
 * Gets, saves and deletes a single TokenInfo and, unlike the repository, takes no id or type
 * parameter.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFConnector.Entity;
using Optima.Core.KSeF.Token;

namespace KSeFTokenStore;

internal interface ITokenStore
{
    Task<TokenInfo> GetToken();
    Task SaveToken(TokenInfo token);
    Task DeleteToken();
}
