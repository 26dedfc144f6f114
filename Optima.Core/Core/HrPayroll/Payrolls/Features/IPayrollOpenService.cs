/*
 * Declares obtaining the payroll for a document definition and month, creating it if needed,
 * returned as a ListaPlac inside an OptimaResult.
 */
using CDNWypb;
using Optima.Core.Common;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.HrPayroll.Payrolls.Features
{
    public interface IPayrollOpenService
    {
        Task<OptimaResult<ListaPlac>> CreatePayrollIfNotExists(int documentDefinitionId, YearMonth yearMonth);
    }
}
