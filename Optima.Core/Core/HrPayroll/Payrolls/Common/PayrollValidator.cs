/*
 * Maps a payroll object to one status by checking its flags in a fixed order, so the first match
 * wins.
 */
using System;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls.Models;
using CDNWypb;

namespace Optima.Core.HrPayroll.Payrolls.Common
{
    /// <summary>
    /// Validates payroll state
    /// </summary>
    public class PayrollValidator : IPayrollValidator
    {
        private readonly IOptimaApplication optimaApplication;

        public PayrollValidator(IOptimaApplication optimaApplication)
        {
            this.optimaApplication = optimaApplication;
        }

        /// <summary>
        /// Booked takes precedence even if the payroll is also exported or closed. Exported counts
        /// only when the logged-in operator's ZmianyOffLine parameter is positive. Closed means the
        /// Zamknieta date is later than DefaultMinValue. Otherwise None is returned.
        /// </summary>
        public PayrollStatus GetPayrollStatus(CDNWypb.IListaPlac payroll)
        {
            if (payroll == null)
                throw new ArgumentNullException(nameof(payroll));

            if (payroll.Zaksiegowana > 0)
                return PayrollStatus.Booked;

            var operatorParams = optimaApplication.Login.OperatorParam;
            if (payroll.Wyeksportowana > 0 && operatorParams.ZmianyOffLine > 0)
                return PayrollStatus.Exported;

            if (payroll.Zamknieta > DateTimeExtensions.DefaultMinValue)
                return PayrollStatus.Closed;

            return PayrollStatus.None;
        }
    }
}
