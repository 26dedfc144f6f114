/*
 * Refreshes attribute buffers for a given year and month on the configuration database. It first
 * reads a numeric id from a [CDN].[Konfig] row. It then passes that id, together with the current
 * operator id and company database id, to the [CDN].[AktualizujAtrBufor] stored procedure over the
 * same opened connection.
 */
using Dapper;
using Microsoft.Extensions.Logging;
using Optima.Core.Abstractions;
using System;
using System.Threading.Tasks;

namespace Optima.Core.Services
{
    public class AccountingOfficeService : IAccountingOfficeService
    {
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly IOptimaApplication _optimaApplication;
        private readonly ILogger<AccountingOfficeService> _logger;

        public AccountingOfficeService(IOptimaDbConnectionFactory optimaDbConnectionFactory, IOptimaApplication optimaApplication, ILogger<AccountingOfficeService> logger)
        {
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _optimaApplication = optimaApplication;
            _logger = logger;
        }
        public async Task RefreshAttributes(int year, int month)
        {
            _logger.LogDebug("Refreshing accounting office attributes");

            using var connection = _optimaDbConnectionFactory.CreateConfigConnection();

            connection.Open();

            _logger.LogDebug("Config connection has been opened");

            // The CASE yields NULL for non-numeric values, so a missing row and an unparsable
            // setting both come back as null.
            var accountingOfficeDbId = await connection.QueryFirstOrDefaultAsync<int?>("SELECT CASE WHEN ISNUMERIC(Kon_Wartosc)=1 THEN Kon_Wartosc END FROM [CDN].[Konfig] where Kon_Numer=261");

            // Zero is treated like a missing id, and the stored procedure is then not called.
            if (!accountingOfficeDbId.HasValue || accountingOfficeDbId.Value == 0) 
            {
                _logger.LogWarning("Failed to retrieve accounting office database id");
                return;
            }

            // Only failures of the procedure call are caught and logged; errors from opening the
            // connection or from the id lookup reach the caller.
            try
            {
                // The trailing literal 1 is passed by position for the parameter named in the SQL
                // comment.
                await connection.ExecuteAsync(
                "EXEC [CDN].[AktualizujAtrBufor] @OpeId, @BazId, @BRBazId, @Rok, @Miesiac, 1 --@Wymuszaj",
                new
                {
                    OpeId = _optimaApplication.GetOperatorId(),
                    BazId = _optimaApplication.GetCompanyDatabaseId(),
                    BRBazId = accountingOfficeDbId,
                    Rok = year,
                    Miesiac = month
                });

                _logger.LogDebug("Accounting office attributes refreshed");
            }
            catch(Exception ex)
            {
                _logger.LogWarning(ex, "Failed to refresh accounting office attributes");
            }

            
        }
    }
}
