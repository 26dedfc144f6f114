/*
 * Token kinds, where Access is set to 1, so Refresh is 2 and KSeFToken is 3.
 */
namespace Optima.Core.KSeF.Token
{
    public enum TokenType
    {
        Access = 1,
        Refresh,
        KSeFToken
    }
}
