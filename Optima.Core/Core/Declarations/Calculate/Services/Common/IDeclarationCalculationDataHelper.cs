/*
 * Declares the data queries that declaration calculation draws on. They cover precondition checks
 * by configuration key, declaration type, year and month, and operator permission checks by
 * numeric id. They also list owners for two PIT form variants, ask whether a declaration already
 * exists for an employee and period, look up the accounting period and accountancy type, and check
 * bank account requirements. Members returning tasks must be awaited before their results are
 * used.
 */
using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Pit.Dto;
using Optima.Core.Common;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    public interface IDeclarationCalculationDataHelper
    {
        Task<OptimaResult> CheckBasicsForAdvancePayment(string configKey, TypDeklarEnum type, int year, int month);
        Task<OptimaResult> CheckBasicsForTaxReturn(string configKey, TypDeklarEnum type, int year, int month);
        Task<OptimaResult> CheckOperatorHasPermission(int permissionId);
        bool CompanySubmitsDeclaration(string configurationKey);
        Task<OwnerForPit36[]> OwnersToCalculateDeclarationForPit36(int year, int month);
        Task<OwnerForPit28[]> OwnersToCalculateDeclarationForPit28(int year, int month);
        Task<bool> IsDeclarationCalculatedAlready(int employeeId, TypDeklarEnum declarationType, int year, int month);
        int LastMonthOfQuarter(int month, bool isQuarterly);
        Task<AccountingPeriod> GetLastAccountingPeriod(int year, int month);
        int GetAccountancyType();
        bool DeclarationRequiresIndividualBankAccount(IDeklaracja2 declaration, int year);
        Task<bool> OwnerHasIndividualBankAccount(int ownerId);
        bool CompanyHasIndividualBankAccount(int ownerId);
        Task<int> CountDeclarationInPeriod(TypDeklarEnum declarationType, YearMonth start, YearMonth end);
    }
}
