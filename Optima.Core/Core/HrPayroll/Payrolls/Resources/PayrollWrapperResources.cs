/*
 * Builds ErrorDto, WarningDto and InformationDto messages for payroll operations by filling
 * templates from PayrollResources. Most methods chain With... calls on one shared
 * MessageParametersBuilder, call Build(true), and pass the resulting dynamic object to
 * SmartFormatter as the source for named placeholders. The only state kept across calls is the
 * injected formatter and that builder.
 */
using Optima.Results.Messages;
using SmartFormat;
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls.Models;

namespace Optima.Core.HrPayroll.Payrolls.Resources
{
    public class PayrollWrapperResources
    {
        /// <summary>
        /// Supplied by the caller, so the formatting rules applied to every template come from
        /// outside this class.
        /// </summary>
        private readonly SmartFormatter _smartFormatter;
        /// <summary>
        /// Created once in the constructor and reused by every parameterised method, so all of them
        /// draw their parameters from the same builder instance.
        /// </summary>
        private readonly MessageParametersBuilder _parametersBuilder;

        public PayrollWrapperResources(SmartFormatter smartFormatter)
        {
            _parametersBuilder = new MessageParametersBuilder();
            _smartFormatter = smartFormatter;
        }

        public ErrorDto CalculateSalaryAllFailed(YearMonth yearMonth)
        {
            // Declared dynamic so SmartFormatter resolves the placeholders by member name at
            // runtime; which members are read depends only on the template text.
            dynamic parameters = _parametersBuilder.WithYearMonth(yearMonth).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.CalculateSalaryAllFailed, parameters));
        }

        /// <summary>
        /// The resource string is returned as-is, with no formatting pass, so any placeholder
        /// syntax inside it would appear literally in the message.
        /// </summary>
        public ErrorDto NotDefinedSchemaError() => new(PayrollResources.NotDefinedSchemaError);

        public InformationDto PayrollAddInfo(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new InformationDto(_smartFormatter.Format(PayrollResources.PayrollAddInfo, parameters));
        }

        public WarningDto PayrollNotAddWarning(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new WarningDto(_smartFormatter.Format(PayrollResources.PayrollNotAddWarning, parameters));
        }

        public ErrorDto PayrollWrongStatusError(CDNWypb.IListaPlac payroll, PayrollStatus state)
        {
            // Adds both the payroll and the status to one parameter object, so the single template
            // can refer to either.
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).WithStatus(state).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.PayrollWrongStatusError, parameters));
        }

        public ErrorDto PayrollWrongCategory(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.PayrollWrongCategory, parameters));
        }

        /// <summary>
        /// Format is called with no arguments, so the template runs through the formatter with no
        /// parameter source.
        /// </summary>
        public ErrorDto NoOwnersError() => new(_smartFormatter.Format(PayrollResources.NoOwnersError));

        public ErrorDto CalculateSalaryFailedError(CDNPrac.IPracownik employee)
        {
            dynamic parameters = _parametersBuilder.WithEmployee(employee).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.CalculateSalaryFailedError, parameters));
        }

        public InformationDto CalculateSalarySuccessInfo(CDNWypb.IListaPlac payroll, CDNPrac.IPracownik employee)
        {
            // Chains payroll and employee onto the same builder so one message can name both.
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).WithEmployee(employee).Build(true);
            return new InformationDto(_smartFormatter.Format(PayrollResources.CalculateSalarySuccessInfo, parameters));
        }

        public InformationDto PayrollBlockedInfo(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new InformationDto(_smartFormatter.Format(PayrollResources.PayrollBlockedInfo, parameters));
        }

        public ErrorDto PayrollExportedError(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.PayrollExportedError, parameters));
        }

        public ErrorDto PayrollBookedError(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.PayrollBookedError, parameters));
        }

        public ErrorDto PayrollClosedError(CDNWypb.IListaPlac payroll)
        {
            dynamic parameters = _parametersBuilder.WithPayroll(payroll).Build(true);
            return new ErrorDto(_smartFormatter.Format(PayrollResources.PayrollClosedError, parameters));
        }

        /// <summary>
        /// The error text is passed as the only positional argument rather than through the
        /// builder, so the template reaches it by position, not by name.
        /// </summary>
        public ErrorDto PayrollComException(string errorMessage) => new(_smartFormatter.Format(PayrollResources.PayrollComExceptionError, errorMessage));
    }
}
