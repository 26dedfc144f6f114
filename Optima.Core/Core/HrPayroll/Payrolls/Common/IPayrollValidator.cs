/*
 * Declares deriving a PayrollStatus value from a loaded IListaPlac payroll.
 */
using Optima.Core.HrPayroll.Payrolls.Models;

namespace Optima.Core.HrPayroll.Payrolls.Common
{
    public interface IPayrollValidator
    {
        PayrollStatus GetPayrollStatus(CDNWypb.IListaPlac payroll);
    }
}
