/*
 * Declares the payroll lookups: a nullable payroll id for a document definition and month, the
 * list of PracownikDataSet records to calculate for a month, and a nullable payroll document
 * definition id.
 */
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Optima.Core.HrPayroll.Payrolls.Common
{
    public interface IPayrollDataRetriever
    {
        Task<int?> GetPayrollId(int documentDefinitionId, YearMonth yearMonth);
        Task<List<PracownikDataSet>> GetOwnersForPayrollCalculation(YearMonth yearMonth);
        Task<int?> GetDocumentDefinitionIdForPayroll();
    }
}
