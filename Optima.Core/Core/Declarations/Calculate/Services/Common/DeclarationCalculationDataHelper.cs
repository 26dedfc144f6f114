using CDNDeklaracje;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Pit.Dto;
using Optima.Results;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    /// <summary>
    /// The host's data the calculators read: the configuration (what the company submits, its kind
    /// of accounting), the company database (declarations, owners, accounting periods, bank
    /// accounts) and the configuration database (the operators' refused permissions).
    /// </summary>
    public class DeclarationCalculationDataHelper : IDeclarationCalculationDataHelper
    {
        /// <summary>PRI_Typ of the owners, as the payroll reads them.</summary>
        private const int OwnerType = 2;

        /// <summary>PRE_FormaOpodatkowania: the owner's form of income tax.</summary>
        private const int TaxScale = 1, LinearTax = 2, LumpSumTax = 3;

        /// <summary>BRa_Typ of an individual tax account.</summary>
        private const int IndividualTaxAccount = 3;

        /// <summary>Taxes are paid to an individual tax account from this year on.</summary>
        private const int IndividualTaxAccountFromYear = 2020;

        /// <summary>
        /// Owner declarations that need an individual tax account: the PIT-36/36L and PIT-28
        /// returns and their advances.
        /// </summary>
        private static readonly TypDeklarEnum[] OwnerDeclarationTypes =
        {
            TypDeklarEnum.dPIT36_PIT36L, TypDeklarEnum.dUPL_PIT36_PIT36L, TypDeklarEnum.TypDeklar_PIT28,
            TypDeklarEnum.TypDeklar_ZaliczkaPIT36, TypDeklarEnum.TypDeklar_ZaliczkaPIT36L, TypDeklarEnum.TypDeklar_ZaliczkaPIT28
        };

        private readonly IOptimaApplication _optimaApplication;
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly IOptimaDbConnectionFactory _optimaDbConnectionFactory;
        private readonly IDeclarationCalculationResourceService _resources;

        public DeclarationCalculationDataHelper(IOptimaApplication optimaApplication,
            IOptimaConfiguration optimaConfiguration,
            IOptimaDbConnectionFactory optimaDbConnectionFactory,
            IDeclarationCalculationResourceService resources)
        {
            _optimaApplication = optimaApplication;
            _optimaConfiguration = optimaConfiguration;
            _optimaDbConnectionFactory = optimaDbConnectionFactory;
            _resources = resources;
        }

        public Task<OptimaResult> CheckBasicsForAdvancePayment(string configKey, TypDeklarEnum type, int year, int month) =>
            CheckBasics(configKey, type, year, month, advancePayment: true);

        public Task<OptimaResult> CheckBasicsForTaxReturn(string configKey, TypDeklarEnum type, int year, int month) =>
            CheckBasics(configKey, type, year, month, advancePayment: false);

        /// <summary>
        /// The company must submit the declaration, and no declaration of its type for the period may
        /// be locked: a locked one is not calculated again.
        /// </summary>
        private async Task<OptimaResult> CheckBasics(string configKey, TypDeklarEnum type, int year, int month, bool advancePayment)
        {
            var name = type.GetDeclarationGroupName();
            // Checked first, so a company that doesn't submit the declaration gets that warning
            // and no database query runs.
            if (!CompanySubmitsDeclaration(configKey))
            {
                return OptimaResult.Fail(advancePayment
                    ? _resources.Warn.CompanyDoesntSubmitAdvancePayment(name)
                    : _resources.Warn.CompanyDoesntSubmitTaxReturn(name));
            }

            // Any locked declaration of this type in the month blocks the calculation, whoever it
            // belongs to.
            const string sql = "SELECT COUNT(*) FROM CDN.DeklNag " +
                               "WHERE DkN_TypDeklar = @Type AND DkN_RokMiesiac = @YearMonth AND DkN_Zablokowana = 1";
            var period = new YearMonth(year, month);
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            if (await connection.ExecuteScalarAsync<int>(sql, new { Type = (int)type, YearMonth = period.AsInt() }) > 0)
            {
                return OptimaResult.Fail(advancePayment
                    ? _resources.Warn.AdvancePaymentLocked(name, period.ToString())
                    : _resources.Warn.TaxReturnLocked(name, period.ToString()));
            }

            return OptimaResult.Ok();
        }

        /// <summary>
        /// The operator holds every permission the configuration database does not refuse them.
        /// </summary>
        public async Task<OptimaResult> CheckOperatorHasPermission(int permissionId)
        {
            // Only refusals are stored, so no matching row means the operator has the permission.
            const string sql = "SELECT COUNT(*) FROM CDN.OpeZakazy WHERE OpZ_OpeID = @OperatorId AND OpZ_Uprawnienie = @PermissionId";
            using var connection = _optimaDbConnectionFactory.CreateConfigConnection();
            var refused = await connection.ExecuteScalarAsync<int>(sql, new { OperatorId = _optimaApplication.GetOperatorId(), PermissionId = permissionId });
            return refused > 0 ? OptimaResult.Fail(_resources.Error.OperatorHasNoPermission(permissionId)) : OptimaResult.Ok();
        }

        public bool CompanySubmitsDeclaration(string configurationKey) => _optimaConfiguration.GetValueOrDefault<bool>(configurationKey);

        public async Task<OwnerForPit36[]> OwnersToCalculateDeclarationForPit36(int year, int month)
        {
            // Linear is 1 only for the linear form of tax; owners on the tax scale get 0.
            const string sql = "SELECT PRI_PraId AS Id, PRI_Kod AS Name, " +
                               "CASE WHEN PRE_FormaOpodatkowania = @LinearTax THEN 1 ELSE 0 END AS Linear " + OwnersSql;
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return (await connection.QueryAsync<OwnerForPit36>(sql, OwnersParameters(year, month, TaxScale, LinearTax))).ToArray();
        }

        public async Task<OwnerForPit28[]> OwnersToCalculateDeclarationForPit28(int year, int month)
        {
            const string sql = "SELECT PRI_PraId AS Id, PRI_Kod AS Name " + OwnersSql;
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return (await connection.QueryAsync<OwnerForPit28>(sql, OwnersParameters(year, month, LumpSumTax))).ToArray();
        }

        /// <summary>The owners, not archived, whose form of tax in the month is one of @Forms.</summary>
        private const string OwnersSql = "FROM CDN.PracIdx JOIN CDN.PracEtaty ON PRE_PraId = PRI_PraId " +
                                         "WHERE PRI_Typ = @OwnerType AND PRI_Archiwalny < 1 AND PRE_FormaOpodatkowania IN @Forms " +
                                         "AND @Date BETWEEN PRE_DataOd AND PRE_DataDo";

        /// <summary>
        /// LinearTax is always sent because the PIT-36 select's CASE uses it. Date is the first day
        /// of the month, so an owner counts when one of their PracEtaty rows covers that day.
        /// </summary>
        private static object OwnersParameters(int year, int month, params int[] forms) =>
            new { OwnerType, LinearTax, Forms = forms, Date = new YearMonth(year, month).AsStartOfMonthDateTime() };

        public async Task<bool> IsDeclarationCalculatedAlready(int employeeId, TypDeklarEnum declarationType, int year, int month)
        {
            // Any declaration of this type for the employee and month counts, locked or not.
            const string sql = "SELECT COUNT(*) FROM CDN.DeklNag WHERE DkN_PraID = @EmployeeId AND DkN_TypDeklar = @Type AND DkN_RokMiesiac = @YearMonth";
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return await connection.ExecuteScalarAsync<int>(sql, new { EmployeeId = employeeId, Type = (int)declarationType, YearMonth = new YearMonth(year, month).AsInt() }) > 0;
        }

        /// <summary>
        /// Rounds a month up to the end of its quarter. For example, 5 gives (5+2)/3*3 = 6, 3 gives
        /// 3 and 12 gives 12. Monthly filers get their month back unchanged.
        /// </summary>
        public int LastMonthOfQuarter(int month, bool isQuarterly) => isQuarterly ? (month + 2) / 3 * 3 : month;

        /// <summary>
        /// The last accounting period opened by the given month; null when there is none.
        /// </summary>
        public async Task<AccountingPeriod> GetLastAccountingPeriod(int year, int month)
        {
            // A period opened on any day up to the month's last day counts. If several share the
            // latest opening date, the first row read is returned.
            const string sql = "SELECT OOb_DataOtw AS StartDate, OOb_DataKoncowa AS EndDate FROM CDN.OkresyObrach " +
                               "WHERE OOb_DataOtw = (SELECT MAX(OOb_DataOtw) FROM CDN.OkresyObrach WHERE OOb_DataOtw <= @Date)";
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return await connection.QueryFirstOrDefaultAsync<AccountingPeriod>(sql, new { Date = new YearMonth(year, month).AsEndOfMonthDateTime() });
        }

        public int GetAccountancyType() => _optimaConfiguration.GetValue<int>("RodzajKsiegowosci");

        /// <summary>
        /// True only from 2020 on, and only for owners' PIT declarations and their advances.
        /// </summary>
        public bool DeclarationRequiresIndividualBankAccount(IDeklaracja2 declaration, int year) =>
            year >= IndividualTaxAccountFromYear && OwnerDeclarationTypes.Contains(declaration.TypDeklar);

        public async Task<bool> OwnerHasIndividualBankAccount(int ownerId)
        {
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return await connection.ExecuteScalarAsync<int>(IndividualBankAccountSql, new { OwnerId = ownerId, IndividualTaxAccount }) > 0;
        }

        /// <summary>
        /// Runs the same query as OwnerHasIndividualBankAccount, but synchronously.
        /// </summary>
        public bool CompanyHasIndividualBankAccount(int ownerId)
        {
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return connection.ExecuteScalar<int>(IndividualBankAccountSql, new { OwnerId = ownerId, IndividualTaxAccount }) > 0;
        }

        /// <summary>
        /// Only an active account of the individual tax type counts.
        /// </summary>
        private const string IndividualBankAccountSql = "SELECT COUNT(*) FROM CDN.BnkRachunki " +
                                                        "WHERE BRa_PraID = @OwnerId AND BRa_Typ = @IndividualTaxAccount AND BRa_Nieaktywny = 0";

        public async Task<int> CountDeclarationInPeriod(TypDeklarEnum declarationType, YearMonth start, YearMonth end)
        {
            // Both ends are inclusive, so equal Start and End count that one month alone.
            const string sql = "SELECT COUNT(*) FROM CDN.DeklNag WHERE DkN_TypDeklar = @Type AND DkN_RokMiesiac BETWEEN @Start AND @End";
            using var connection = _optimaDbConnectionFactory.CreateCompanyConnection();
            return await connection.ExecuteScalarAsync<int>(sql, new { Type = (int)declarationType, Start = start.AsInt(), End = end.AsInt() });
        }
    }
}
