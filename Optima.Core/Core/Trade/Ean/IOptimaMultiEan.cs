/*
 * Generates the next EAN string, and productId is 0 when the caller omits it.
 */
using System.Threading.Tasks;

namespace Optima.Core.Trade.Ean
{
    public interface IOptimaMultiEan
    {
        Task<string> GenerateNextEan(int productId = 0);
    }
}
