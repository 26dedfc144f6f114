/*
 * Closes a payroll list by stamping its closing time, but only when the validator reports no
 * status yet. Lists that are already exported, booked or closed produce a fail result, and an
 * unrecognised status throws. The close runs in its own session, with the list loaded by ID. After
 * the save it logs warnings when XL or Altum cooperation is on, or when the list has payments of
 * type 100; these warnings do not change the result.
 */
namespace Optima.Core.HrPayroll.Payrolls.Features
{
    using CDNWypb;
    using Microsoft.Extensions.Logging;
    using Optima.Core.Abstractions;
    using Optima.Core.HrPayroll.Payrolls.Common;
    using Optima.Core.HrPayroll.Payrolls.Models;
    using Optima.Core.HrPayroll.Payrolls.Resources;
    using Optima.Results;
    using System;

    /// <inheritdoc cref="IPayrollCloseService"/>
    public class PayrollCloseService : IPayrollCloseService
    {
        private readonly IOptimaApplication optimaApplication;
        private readonly PayrollWrapperResources payrollWrapperResources;
        private readonly IOptimaConfiguration optimaConfiguration;
        private readonly IPayrollValidator payrollValidator;
        private readonly ILogger<PayrollCloseService> logger;
        private readonly IDateTimeProvider dateTimeProvider;

        /// <inheritdoc cref="PayrollCloseService"/>.ctor
        public PayrollCloseService(
            IOptimaApplication optimaApplication,
            PayrollWrapperResources payrollWrapperResources,
            IOptimaConfiguration optimaConfiguration,
            IPayrollValidator payrollValidator,
            ILogger<PayrollCloseService> logger,
            IDateTimeProvider dateTimeProvider)
        {
            this.optimaApplication = optimaApplication;
            this.payrollWrapperResources = payrollWrapperResources;
            this.optimaConfiguration = optimaConfiguration;
            this.payrollValidator = payrollValidator;
            this.logger = logger;
            this.dateTimeProvider = dateTimeProvider;
        }

        /// <inheritdoc/>
        public OptimaResult ClosePayroll(int payrollId)
        {
            using (var session = optimaApplication.CreateSession())
            {
                // The list is loaded by ID into this method's own session.
                var distinctPayroll = session.CreateObject<ListaPlac>(payrollId);

                var payrollStatus = payrollValidator.GetPayrollStatus(distinctPayroll);

                switch (payrollStatus)
                {
                    // Only a list with no status yet is closed; every other known status returns a
                    // fail naming the list.
                    case PayrollStatus.None:
                        this.ClosePayrollRecord(session, distinctPayroll, dateTimeProvider.Now);
                        // A failed save inside ClosePayrollRecord is logged and rethrown,
                        // so success is reported only after the list was saved.
                        return payrollWrapperResources.PayrollBlockedInfo(distinctPayroll).ToOk();

                    case PayrollStatus.Exported:
                        return payrollWrapperResources.PayrollExportedError(distinctPayroll).ToFail();

                    case PayrollStatus.Booked:
                        return payrollWrapperResources.PayrollBookedError(distinctPayroll).ToFail();

                    case PayrollStatus.Closed:
                        return payrollWrapperResources.PayrollClosedError(distinctPayroll).ToFail();

                    default:
                        // A status outside the four handled cases is thrown as an exception
                        // instead of being returned as a fail.
                        throw new InvalidOperationException($"Payroll status is not recognized: {payrollStatus}");
                }
            }
        }

        private void ClosePayrollRecord(IOptimaSession session, IListaPlac payroll, DateTime nowData)
        {
            // Both cooperation flags are read from the company configuration before the list is
            // changed.
            bool useXl = optimaConfiguration.GetValueOrDefault<bool>("/firma/Płace/Parametry/WspolpracazXL");
            bool useAltum = optimaConfiguration.GetValueOrDefault<bool>("/firma/Płace/Parametry/WspolpracaZAltum");

            try
            {
                // Setting the closing timestamp is what closes the list, and it is stored only by
                // the save below.
                payroll.Zamknieta = nowData;

                session.Save();

            }
            catch (Exception ex)
            {
                this.logger.LogOptimaException(ex, "Error while closing payroll with id {PayrollId}", payroll.ID);
                // The exception is logged with the list ID and rethrown with throw, which keeps
                // its stack trace.
                throw;
            }

            // These checks run after the save, so they only log warnings and never undo the close
            // or change the returned result.
            if (useXl || useAltum)
            {
                #pragma warning disable
                this.logger.LogWarning("Warning while closing payroll with id {PayrollId}. Xl or Altum was turn on", payroll.ID);
                #pragma warning restore

                // With XL or Altum cooperation on, the type 100 check below is skipped.
                return;
            }

            // A positive count from PosiadaWyplaty(100) only adds a warning; the list stays
            // closed.
            if (payroll.PosiadaWyplaty(100) > 0)
            {
                #pragma warning disable
                this.logger.LogWarning("Warning while closing payroll with id {PayrollId}. Payroll has salary of type 100", payroll.ID);
                #pragma warning restore
            }
        }
    }
}
