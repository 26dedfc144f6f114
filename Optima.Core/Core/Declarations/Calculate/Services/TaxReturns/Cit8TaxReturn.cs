using CDNDeklaracje;
using Optima.Core.Common;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// CIT-8 is made for the tax year: with full accounting (kind 3) the company's last accounting
    /// period opened by the month, under its last month; otherwise the calendar year.
    /// </summary>
    public class Cit8TaxReturn : CompanyDeclarationCalculator, ICit8TaxReturn
    {
        private const int FullAccounting = 3;

        public Cit8TaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_CIT8;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Year;
        protected override string ConfigurationKey => "DeklaracjaCIT8";

        protected override async Task<YearMonth> DeclarationMonth(int year, int month)
        {
            if (DataHelper.GetAccountancyType() == FullAccounting)
            {
                var period = await DataHelper.GetLastAccountingPeriod(year, month);
                if (period != null)
                {
                    return new YearMonth(period.EndDate);
                }
            }

            return await base.DeclarationMonth(year, month);
        }
    }
}
