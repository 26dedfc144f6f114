/*
 * Reads payroll records from the company database with Dapper, opening and disposing a connection
 * from the injected factory on each call. It finds a payroll id for a document definition and
 * month, lists the employees eligible for payroll calculation in a month, and picks a payroll
 * document definition id. The methods share no state beyond the factory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.HrPayroll.Payrolls.Models;

namespace Optima.Core.HrPayroll.Payrolls.Common
{
    /// <summary>
    /// Retrieves payroll data
    /// </summary>
    public class PayrollDataRetriever : IPayrollDataRetriever
    {
        private readonly IOptimaDbConnectionFactory optimaDbConnectionFactory;

        public PayrollDataRetriever(IOptimaDbConnectionFactory optimaDbConnectionFactory)
        {
            this.optimaDbConnectionFactory = optimaDbConnectionFactory;
        }

        /// <summary>
        /// Returns null when no ListyPlac row matches the definition, month and year.
        /// QuerySingleOrDefaultAsync gives 0 when there is no row, and isnull turns a null id into
        /// 0, so 0 is mapped to null. Dapper throws if more than one row matches.
        /// </summary>
        public async Task<int?> GetPayrollId(int documentDefinitionId, YearMonth yearMonth)
        {
            using (var cn = optimaDbConnectionFactory.CreateCompanyConnection())
            {
                var monthStr = yearMonth.Month;
                var yearStr = yearMonth.Year;
                var result = await cn.QuerySingleOrDefaultAsync<int>(
                            @"select isnull(LPL_LplId, 0) 
									from cdn.ListyPlac 
									where LPL_DdfId = @DdfId 
										and LPL_Miesiac = @MonthStr 
										and LPL_Rok = @YearStr",
                            new { DdfId = documentDefinitionId, YearStr = yearStr, MonthStr = monthStr }
                        );

                return result == 0 ? null : result;
            }
        }

        public async Task<List<PracownikDataSet>> GetOwnersForPayrollCalculation(YearMonth yearMonth)
        {
            using (var cn = optimaDbConnectionFactory.CreateCompanyConnection())
            {
                var monthStr = yearMonth.Month;
                var yearStr = yearMonth.Year;
                var daysInMonthStr = yearMonth.DaysInMonth;

                // Keeps employees with PRI_Typ = 2, not archived and a non-zero id, who have a
                // PracEtaty row overlapping the month and one whose Zatrudniony range overlaps it.
                // The bounds count from SQL Server's zero date 1900-01-01. For 2024, month 3, 31
                // days: day 30 gives 1900-01-31, plus 2 months 1900-03-31, plus 124 years
                // 2024-03-31. The start bound uses day 0 and gives 2024-03-01.
                var result = await cn.QueryAsync<PracownikDataSet>(
                    @"
				select pri_praid as ID, pri_kod as Akronim from cdn.pracidx 
					where PRI_PraId <> 0 
					and(1 = (
						select top 1 1 from CDN.PracEtaty PracEtaty 
							where PRI_PraId = PRE_PraId 
							and PRE_DataOd <= dateadd(year, @YearStr - 1900, dateadd(month, @MonthStr - 1, dateadd(day, @DaysInMonthStr - 1, 0))) 
							and PRE_DataDo >= dateadd(year, @YearStr - 1900, dateadd(month, @MonthStr - 1, dateadd(day, 0, 0)))
					)) 
					and exists (
						select top 1 1 from CDN.PracEtaty 
							where PRI_PraId = PRE_PraId 
							and PRE_ZatrudnionyOd <= dateadd(year, @YearStr - 1900, dateadd(month, @MonthStr - 1, dateadd(day, @DaysInMonthStr - 1, 0))) 
							and PRE_ZatrudnionyDo >= dateadd(year, @YearStr - 1900, dateadd(month, @MonthStr - 1, dateadd(day, 0, 0)))) and PRI_Typ = 2 and PRI_Archiwalny < 1",
                    new { YearStr = yearStr, MonthStr = monthStr, DaysInMonthStr = daysInMonthStr }
                );

                return result.ToList();
            }
        }

        /// <summary>
        /// Tries an active definition with symbol 'W' and the given class and operator series
        /// first. Only if none matches does it accept any active definition with that class and
        /// series. Both queries expect at most one row, and null comes back when neither matches.
        /// </summary>
        public async Task<int?> GetDocumentDefinitionIdForPayroll()
        {
            using (var cn = optimaDbConnectionFactory.CreateCompanyConnection())
            {
                // Try to get default payroll document definition
                var ddfId = await cn.QuerySingleOrDefaultAsync<int?>(
                    @"select DDF_DdfId 
										from cdn.DokDefinicje 
										where DDF_Symbol= 'W' 
											and DDF_Klasa=600 
											and DDF_SeriaOperatora = 8 
											and DDF_Nieaktywna = 0");

                if (ddfId.HasValue)
                    return ddfId;

                return await cn.QuerySingleOrDefaultAsync<int?>(
                    @"select DDF_DdfId 
									from cdn.DokDefinicje 
									where DDF_Klasa = 600 
										and DDF_SeriaOperatora = 8 
										and DDF_Nieaktywna = 0");
            }
        }
    }
}
