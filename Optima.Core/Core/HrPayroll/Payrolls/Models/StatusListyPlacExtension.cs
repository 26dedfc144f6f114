namespace Optima.Core.HrPayroll.Payrolls.Models
{
    using Optima.Core.HrPayroll.Payrolls.Resources;
    using System;

    /// <summary>
    /// Extensions for <see cref="PayrollStatus"/>
    /// </summary>
    public static class StatusListyPlacExtension
    {
        /// <summary>
        /// For getting readable status value
        /// </summary>
        /// <param name="payrollState"><see cref="PayrollStatus"/> for which to get readable value </param>
        /// <returns>Returns readable status value</returns>
        /// <exception cref="ArgumentOutOfRangeException">When value passed in <paramref name="payrollState"/> will be not expected value</exception>
        public static string GetReadablePayrollState(this PayrollStatus payrollState)
        {
            // Each known status maps to a resource text; Booked uses the PayrollBuforState
            // resource. Any other value, such as an undefined cast integer, throws instead of
            // yielding a blank string.
            switch (payrollState)
            {
                case PayrollStatus.None:
                    return PayrollResources.PayrollNoneState;
                case PayrollStatus.Closed:
                    return PayrollResources.PayrollClosedState;
                case PayrollStatus.Booked:
                    return PayrollResources.PayrollBuforState;
                case PayrollStatus.Exported:
                    return PayrollResources.PayrollExportedState;
                // A status added to PayrollStatus without a case here fails at runtime, not at
                // compile time.
                default:
                    throw new ArgumentOutOfRangeException(nameof(payrollState), $"Not expected status value: {payrollState}");
            }
        }
    }
}
