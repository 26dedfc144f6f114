using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Yearly PIT-4R return, calculated only while the "DeklaracjaPIT4R" configuration flag is set.
    /// </summary>
    public class Pit4RTaxReturn : CompanyDeclarationCalculator, IPit4RTaxReturn
    {
        public Pit4RTaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_PIT4R;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Year;
        protected override string ConfigurationKey => "DeklaracjaPIT4R";
    }
}
