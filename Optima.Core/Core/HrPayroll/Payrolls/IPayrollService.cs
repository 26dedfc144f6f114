/*
 * Groups the payroll opening, calculation and closing services behind three read-only properties.
 */
using Optima.Core.HrPayroll.Payrolls.Features;

namespace Optima.Core.HrPayroll.Payrolls
{
    public interface IPayrollService
    {
        IPayrollOpenService Open { get; }
        IPayrollCalculationService Calculation { get; }
        IPayrollCloseService Close { get; }
    }
}
