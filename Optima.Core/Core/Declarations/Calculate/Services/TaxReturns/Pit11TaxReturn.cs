using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Yearly PIT-11. CitPd7aInd is the type that GetDeclarationGroupName shows as "PIT-11".
    /// </summary>
    public class Pit11TaxReturn : CompanyDeclarationCalculator, IPit11TaxReturn
    {
        public Pit11TaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.CitPd7aInd;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Year;
        protected override string ConfigurationKey => "DeklaracjaPIT11";
    }
}
