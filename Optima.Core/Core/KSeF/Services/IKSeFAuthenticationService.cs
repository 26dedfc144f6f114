/*
 * IsAuthenticated answers through a Result, while ResetClient and ClearRefreshTokens are async
 * operations with no return value.
 */
using System.Threading.Tasks;
using Optima.Results;

namespace Optima.Core.KSeF.Services
{
    public interface IKSeFAuthenticationService
    {
        Task<Result> IsAuthenticated();
        Task ResetClient();
        Task ClearRefreshTokens();
    }
}
