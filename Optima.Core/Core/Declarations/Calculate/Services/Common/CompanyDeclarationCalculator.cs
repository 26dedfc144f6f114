using CDNDeklaracje;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Results;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.Common
{
    /// <summary>
    /// The flow of a company's declaration: the period's month, the checks (the company submits
    /// it, none for the period is locked), then the host calculates, saves and, if asked, locks it.
    /// Each calculator names its type, period, configuration key and whether it is an advance
    /// payment; the permission it needs is its type's.
    /// </summary>
    public abstract class CompanyDeclarationCalculator : ICalculable, IPermissible
    {
        protected readonly IDeclarationCalculationDataHelper DataHelper;
        private readonly IDeclarationCalculationHelper _calculationHelper;

        protected CompanyDeclarationCalculator(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
        {
            DataHelper = dataHelper;
            _calculationHelper = calculationHelper;
        }

        protected abstract TypDeklarEnum DeclarationType { get; }
        protected abstract DeclarationPeriodKind PeriodKind { get; }
        protected abstract string ConfigurationKey { get; }
        protected virtual bool IsAdvancePayment => false;
        protected virtual int Version => 1;

        public Task<OptimaResult> OperatorHasPermissions() => DataHelper.CheckOperatorHasPermission((int)DeclarationType);

        public async Task<OptimaResult> Calculate(int year, int month, bool lockAfterCalculation)
        {
            var period = await DeclarationMonth(year, month);
            var basics = IsAdvancePayment
                ? await DataHelper.CheckBasicsForAdvancePayment(ConfigurationKey, DeclarationType, period.Year, period.Month)
                : await DataHelper.CheckBasicsForTaxReturn(ConfigurationKey, DeclarationType, period.Year, period.Month);
            if (basics.IsFail)
            {
                return basics;
            }

            return IsAdvancePayment
                ? _calculationHelper.CalculateAdvancePaymentForCompany(period.Year, period.Month, DeclarationType, Version, lockAfterCalculation)
                : _calculationHelper.CalculateTaxReturnForCompany(period.Year, period.Month, DeclarationType, Version, lockAfterCalculation);
        }

        /// <summary>
        /// The month the declaration is made under: the month itself, or December for a year.
        /// </summary>
        protected virtual Task<YearMonth> DeclarationMonth(int year, int month) =>
            Task.FromResult(new YearMonth(year, PeriodKind == DeclarationPeriodKind.Year ? 12 : month));
    }
}
