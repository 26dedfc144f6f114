using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Monthly DRA. The cast value is the one GetDeclarationGroupName names "DRA", so both places
    /// must change together.
    /// </summary>
    public class DraTaxReturn : CompanyDeclarationCalculator, IDraTaxReturn
    {
        public DraTaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => (TypDeklarEnum)120;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "DeklaracjaDRA";
    }
}
