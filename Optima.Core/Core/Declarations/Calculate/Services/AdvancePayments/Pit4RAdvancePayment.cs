using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// Monthly PIT-4R advance, calculated only while the "ZaliczkaPIT4R" configuration flag is set.
    /// </summary>
    public class Pit4RAdvancePayment : CompanyDeclarationCalculator, IPit4RAdvancePayment
    {
        public Pit4RAdvancePayment(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_ZaliczkaPIT4R;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "ZaliczkaPIT4R";
        protected override bool IsAdvancePayment => true;
    }
}
