using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Yearly PIT-8AR return, calculated only while the "DeklaracjaPIT8AR" configuration flag is
    /// set.
    /// </summary>
    public class Pit8ArTaxReturn : CompanyDeclarationCalculator, IPit8ArTaxReturn
    {
        public Pit8ArTaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_PIT8AR;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Year;
        protected override string ConfigurationKey => "DeklaracjaPIT8AR";
    }
}
