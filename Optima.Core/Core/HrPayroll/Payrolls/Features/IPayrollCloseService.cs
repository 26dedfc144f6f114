/*
 * Declares synchronous closing of one payroll by id, reported as an OptimaResult.
 */
using Optima.Core.Common;
using Optima.Results;

namespace Optima.Core.HrPayroll.Payrolls.Features
{
    public interface IPayrollCloseService
    {
        OptimaResult ClosePayroll(int payrollId);
    }
}
