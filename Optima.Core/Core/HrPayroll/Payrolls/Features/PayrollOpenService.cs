/*
 * Supplies the payroll list for a month. It looks up an existing list for the document definition
 * and month and reuses it when the validator reports no status; otherwise it builds and saves a
 * new one. In either case the list must belong to the Programista category, or a fail result is
 * returned.
 */
namespace Optima.Core.HrPayroll.Payrolls.Features
{
    using CDNBase;
    using CDNHeal;
    using CDNPlcfg;
    using CDNWypb;
    using Optima.Core.Abstractions;
    using Optima.Core.Common;
    using Optima.Core.HrPayroll.Payrolls.Common;
    using Optima.Core.HrPayroll.Payrolls.Models;
    using Optima.Core.HrPayroll.Payrolls.Resources;
    using Optima.Results;
    using System.Threading.Tasks;
    using YearMonth = Core.Common.YearMonth;

    /// <inheritdoc cref="IPayrollOpenService"/>
    public class PayrollOpenService : IPayrollOpenService
    {
        private readonly IOptimaApplication optimaApplication;
        private readonly PayrollWrapperResources payrollWrapperResources;
        private readonly IPayrollValidator payrollValidator;
        private readonly IPayrollDataRetriever payrollDataRetriever;

        /// <inheritdoc cref="PayrollOpenService"/>.ctor
        public PayrollOpenService(IOptimaApplication optimaApplication,
            PayrollWrapperResources payrollWrapperResources, 
            IPayrollValidator payrollValidator,
            IPayrollDataRetriever payrollDataRetriever)
        {
            this.optimaApplication = optimaApplication;
            this.payrollWrapperResources = payrollWrapperResources;
            this.payrollValidator = payrollValidator;
            this.payrollDataRetriever = payrollDataRetriever;
        }

        /// <inheritdoc/>
        public async Task<OptimaResult<ListaPlac>> CreatePayrollIfNotExists(int documentDefinitionId, YearMonth yearMonth)
        {
            // The lookup runs before the session opens; a null ID means no list exists yet for
            // this definition and month.
            var payrollId = await payrollDataRetriever.GetPayrollId(documentDefinitionId, yearMonth);

            using (var session = this.optimaApplication.CreateSession())
            {
                var result = payrollId.HasValue
                    ? this.CheckIfPayrollWithWrongStatusExists(session, payrollId.Value)
                    : this.CreatePayroll(session, documentDefinitionId, yearMonth);

                if (result.IsFail)
                    return result;

                // The category check runs after CreatePayroll has already saved a new list, so a
                // fail here leaves that saved list in place.
                return result.Value.Kategoria != KategoriaEnum.Programista
                    ? this.payrollWrapperResources.PayrollWrongCategory(result.Value).ToFail<ListaPlac>()
                    : result;
            }
        }

        private OptimaResult<ListaPlac> CreatePayroll(IOptimaSession session, int schemaId, YearMonth yearMonth)
        {
            var payroll = this.AddNewPayroll(session, yearMonth, schemaId);
            // AddNewPayroll only fills in the new record; this save is what stores it.
            session.Save();

            return this.payrollWrapperResources.PayrollAddInfo(payroll).ToOk(payroll);
        }

        private OptimaResult<ListaPlac> CheckIfPayrollWithWrongStatusExists(IOptimaSession session, int payrollId)
        {
            var payroll = session.CreateObject<ListaPlac>(payrollId);

            var payrollStatus = this.payrollValidator.GetPayrollStatus(payroll);
            // Any status other than None, such as closed or exported, rejects reuse, and the
            // status is included in the error.
            if (payrollStatus != PayrollStatus.None)
            {
                return this.payrollWrapperResources.PayrollWrongStatusError(payroll, payrollStatus).ToFail<ListaPlac>();
            }

            // A reused list is a success that carries a warning that nothing was added.
            return this.payrollWrapperResources.PayrollNotAddWarning(payroll).ToOk(payroll);
        }

        private ListaPlac AddNewPayroll(IOptimaSession session, YearMonth yearMonth, int definicjaDokumentuId)
        {
            var payroll = session.CreateCollection<CDNWypb.ListaPlac>().AddNew();
            // The document date and the period end both take the month's last day, and the period
            // start takes its first day.
            payroll.DataDok = yearMonth.AsEndOfMonthDateTime();
            payroll.Okres.Od = yearMonth.AsStartOfMonthDateTime();
            payroll.Okres.Do = yearMonth.AsEndOfMonthDateTime();
            // The declaration month gets the same year and month, narrowed to short.
            payroll.MiesiacDeklaracji.Rok = (short)yearMonth.Year;
            payroll.MiesiacDeklaracji.Miesiac = (short)yearMonth.Month;
            // The definition is loaded by ID in the same session, so the new list is linked to it
            // before the caller saves.
            payroll.DefinicjaDokumentu = session.CreateObject<DefinicjaDokumentu>(definicjaDokumentuId);
            return payroll;
        }
    }
}
