using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CDNConfig;
using CDNHandl;
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFConnector.Const;
using KSeFConnector.Entity;
using KSeFConnector.View;
using KSeFConnector2.Utils;
using Optima.Core.KSeF.Token;
using Optima.Core.KSeF.UpoSigningPrompt;

namespace KSeFTokenStore;

/// <summary>
/// Keeps one current token; saving replaces it and deleting clears it.
/// </summary>
internal interface ITokenStore
{
    Task<TokenInfo> GetToken();
    Task SaveToken(TokenInfo token);
    Task DeleteToken();
}
