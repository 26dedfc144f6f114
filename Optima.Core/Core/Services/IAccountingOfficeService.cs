/*
 * Refreshes attributes asynchronously for one pair of year and month.
 */
using System.Threading.Tasks;

namespace Optima.Core.Services
{
    public interface IAccountingOfficeService
    {
        Task RefreshAttributes(int year, int month);
    }
}
