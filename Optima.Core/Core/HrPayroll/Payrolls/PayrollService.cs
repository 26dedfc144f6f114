using Optima.Core.HrPayroll.Payrolls.Features;

namespace Optima.Core.HrPayroll.Payrolls
{
    /// <summary>
    /// One entry to the payroll features of the scope.
    /// </summary>
    public class PayrollService : IPayrollService
    {
        /// <summary>
        /// Holds the three feature services as given; the properties are get-only, so they stay
        /// fixed after construction.
        /// </summary>
        public PayrollService(IPayrollOpenService open, IPayrollCalculationService calculation, IPayrollCloseService close)
        {
            Open = open;
            Calculation = calculation;
            Close = close;
        }

        public IPayrollOpenService Open { get; }
        public IPayrollCalculationService Calculation { get; }
        public IPayrollCloseService Close { get; }
    }
}
