/*
 * Declares asynchronous payroll calculation for one year and month, reported as an OptimaResult.
 */
using Optima.Core.Common;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.HrPayroll.Payrolls.Features
{
    public interface IPayrollCalculationService
    {
        Task<OptimaResult> Calculate(YearMonth yearMonth);
    }
}
