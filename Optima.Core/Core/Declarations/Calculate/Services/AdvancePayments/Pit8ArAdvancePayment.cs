using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// Monthly PIT-8AR advance, calculated only while the "ZaliczkaPIT8AR" configuration flag is
    /// set.
    /// </summary>
    public class Pit8ArAdvancePayment : CompanyDeclarationCalculator, IPit8ArAdvancePayment
    {
        public Pit8ArAdvancePayment(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_ZaliczkaPIT8AR;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "ZaliczkaPIT8AR";
        protected override bool IsAdvancePayment => true;
    }
}
