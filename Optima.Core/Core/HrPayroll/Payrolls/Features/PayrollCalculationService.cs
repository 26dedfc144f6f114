/*
 * Runs a month's payroll calculation. It fetches the employees to be paid and the payroll document
 * definition, and fails early when either is missing. It then obtains a payroll list for the month
 * through the open service. Through OptimaResult.RunUntilFail it converts that result, calculates
 * each employee in a separate session against the list's ID, and hands the list to the close
 * service. COM errors escaping this chain become a fail result with a user-facing message.
 */
namespace Optima.Core.HrPayroll.Payrolls.Features
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using CDNWypb;
    using Microsoft.Extensions.Logging;
    using Optima.Common;
    using Optima.Core.Abstractions;
    using Optima.Core.Common;
    using Optima.Core.HrPayroll.Payrolls.Common;
    using Optima.Core.HrPayroll.Payrolls.Models;
    using Optima.Core.HrPayroll.Payrolls.Resources;
    using Optima.Results;
    using Optima.Results.Abstraction;

    /// <inheritdoc cref="IPayrollCalculationService"/>
    public class PayrollCalculationService: IPayrollCalculationService
    {
        private readonly ILogger<PayrollCalculationService> logger;
        private readonly PayrollWrapperResources payrollWrapperResources;
        private readonly IPayrollOpenService payrollOpenService;
        private readonly IPayrollCloseService payrollCloseService;
        private readonly IPayrollDataRetriever payrollDataRetriever;
        private readonly IOptimaApplication optimaApplication;

        /// <inheritdoc cref="PayrollCalculationService"/>.ctor
        public PayrollCalculationService(ILogger<PayrollCalculationService> logger, 
            PayrollWrapperResources payrollWrapperResources, 
            IOptimaApplication optimaApplication, 
            IPayrollOpenService payrollOpenService, 
            IPayrollCloseService payrollCloseService,
            IPayrollDataRetriever payrollDataRetriever)
        {
            this.logger = logger;
            this.payrollWrapperResources = payrollWrapperResources;
            this.optimaApplication = optimaApplication;
            this.payrollOpenService = payrollOpenService;
            this.payrollCloseService = payrollCloseService;
            this.payrollDataRetriever = payrollDataRetriever;
        }

        /// <inheritdoc/>
        public async Task<OptimaResult> Calculate(YearMonth yearMonth)
        {
            try
            {
                // An empty owner list ends the run before any payroll list is created or reused.
                var owners = await this.payrollDataRetriever.GetOwnersForPayrollCalculation(yearMonth);
                if (!owners.Any())
                {
                    return this.payrollWrapperResources.NoOwnersError().ToFail();
                }

                // Without a document definition no list can be created, so a missing ID fails
                // here.
                var documentDefinitionId = await this.payrollDataRetriever.GetDocumentDefinitionIdForPayroll();

                if (!documentDefinitionId.HasValue)
                {
                    return this.payrollWrapperResources.NotDefinedSchemaError().ToFail();
                }

                // Problems such as a wrong status or category come back as a failed result, not an
                // exception, and that result is the first step below.
                var payrollAddResult = await payrollOpenService.CreatePayrollIfNotExists(documentDefinitionId.Value, yearMonth);

                // The steps are passed as lambdas in this order, so payrollAddResult.Value.ID is
                // read only if RunUntilFail gets past the first step.
                var result = OptimaResult.RunUntilFail(
                    () => payrollAddResult.ToConcrete(),
                    () => this.CalculatePayrollSkladniki(owners, payrollAddResult.Value.ID, yearMonth),
                    () => this.payrollCloseService.ClosePayroll(payrollAddResult.Value.ID)
               );

                return result;
            }
            catch (COMException ex)
            {
                // Only COMException is caught here; other exceptions, such as a failed save
                // rethrown by the close service, leave this method.
                this.logger.LogOptimaException(ex, "Com exception during calculation payroll");
                return this.payrollWrapperResources.PayrollComException(ex.GetComUserFriendlyMessage()).ToFail();
            }
        }


        private OptimaResult CalculatePayrollSkladniki(List<PracownikDataSet> owners, int payrollId, YearMonth yearMonth)
        {
            // Each owner gets its own result, and the predicate counts the merge as successful
            // when at least one owner succeeded, so three owners with one success still give
            // success.
            var result = OptimaResult.Merge(
                owners.Select(owner => this.CalculateRecordSkladnik(payrollId, owner)),
                results => results.Any(r => r.IsSuccess)
            );

            // When no owner succeeded, the all-failed message for the month is attached to the
            // merged result.
            return result.OkOr(((OptimaResult)result).With(this.payrollWrapperResources.CalculateSalaryAllFailed(yearMonth)));
        }
        
        private OptimaResult CalculateRecordSkladnik(int payrollId, PracownikDataSet owner)
        {
            using (var session = optimaApplication.CreateSession())
            {
                var payroll = session.CreateObject<ListaPlac>(payrollId);
                // Both objects are loaded before the try block, so a failure while loading them is
                // not caught here, and owerAsObject is available to the catch block.
                var owerAsObject = session.CreateObject<CDNPrac.Pracownik>(owner.ID);
                try
                {
                    var calculateResult = this.CalculateSkladnik(session, payroll, owerAsObject);
                    // The session is saved before the returned value is checked, so a zero result
                    // is saved too.
                    session.Save();

                    // A nonzero value from Policz counts as success; zero gives a failure for this
                    // owner.
                    if (calculateResult.Value != 0)
                    {
                        return this.payrollWrapperResources.CalculateSalarySuccessInfo(payroll, owerAsObject).ToOk();
                    }

                    return this.payrollWrapperResources.CalculateSalaryFailedError(owerAsObject).ToFail();
                }
                catch(Exception ex)
                {
                    this.logger.LogOptimaException(ex, "Exception during calculating payment owner with id {OwnerId} and payroll with id {PayrollId}", owner.ID, payrollId);
                    // Any exception during calculation or save is logged and becomes a failure for
                    // this owner only, so the remaining owners are still calculated.
                    return this.payrollWrapperResources.CalculateSalaryFailedError(owerAsObject).ToFail();
                }
            }
        }

        private SalaryCalculationResult CalculateSkladnik(IOptimaSession session, IListaPlac payroll, CDNPrac.IPracownik ower)
        {
            var calculator = session.CreateObject<CDNWypb.PoliczSkladniki>();

            calculator.ListaPlac = payroll as CDNWypb.ListaPlac;
            calculator.Pracownik = ower as CDNPrac.Pracownik;

            var result = new SalaryCalculationResult();
            result.Value = calculator.Policz();
            return result;
        }

        private sealed class SalaryCalculationResult
        {
            public int Value { get; set; }
        }
    }
}
