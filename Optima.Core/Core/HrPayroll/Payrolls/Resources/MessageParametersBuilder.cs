using System.Collections.Generic;
using System.Dynamic;
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls.Models;

namespace Optima.Core.HrPayroll.Payrolls.Resources
{
    /// <summary>
    /// Collects the named values a payroll message text reads ({YearMonth}, {PayrollId},
    /// {PayrollMonth}, {Status}, {EmployeeId}).
    /// </summary>
    public class MessageParametersBuilder
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public MessageParametersBuilder WithYearMonth(YearMonth yearMonth)
        {
            _parameters["YearMonth"] = yearMonth.ToString();
            return this;
        }

        public MessageParametersBuilder WithPayroll(CDNWypb.IListaPlac payroll)
        {
            _parameters["PayrollId"] = payroll.ID;
            _parameters["PayrollMonth"] = $"{payroll.MiesiacDeklaracji.Rok}.{payroll.MiesiacDeklaracji.Miesiac:00}";
            return this;
        }

        public MessageParametersBuilder WithStatus(PayrollStatus status)
        {
            _parameters["Status"] = status.GetReadablePayrollState();
            return this;
        }

        public MessageParametersBuilder WithEmployee(CDNPrac.IPracownik employee)
        {
            _parameters["EmployeeId"] = employee.ID;
            return this;
        }

        /// <summary>
        /// With clear the builder starts empty again, so the next message gets only its own values.
        /// </summary>
        public object Build(bool clear)
        {
            IDictionary<string, object> built = new ExpandoObject();
            foreach (var parameter in _parameters)
            {
                built[parameter.Key] = parameter.Value;
            }

            if (clear)
            {
                _parameters.Clear();
            }

            return built;
        }
    }
}
