/*
 * Gets, adds or updates, and deletes all KSeF token strings asynchronously.
 */
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Services
{
    public interface IKSeFTokenService
    {
        Task<string> GetKSeFToken();
        Task AddOrUpdate(string ksefToken);
        Task DeleteAll();
    }
}
