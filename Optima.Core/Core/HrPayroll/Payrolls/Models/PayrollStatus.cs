/*
 * Lists payroll statuses with explicit values from 0 to 3, None being the default.
 */
namespace Optima.Core.HrPayroll.Payrolls.Models
{
    public enum PayrollStatus
    {
        None = 0,
        Closed = 1,
        Booked = 2,
        Exported = 3
    }
}
