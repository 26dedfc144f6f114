/*
 * Sets an automatic code on an ITowar product asynchronously.
 */
using System.Data.SqlTypes;
using System.Threading.Tasks;
using CDNTwrb1;

namespace Optima.Core.Trade
{
    public interface IProductService
    {
        Task SetProductAutoCode(ITowar product);
    }

}
