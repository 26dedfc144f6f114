using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Monthly VAT-8, calculated only while the "DeklaracjaVAT8" configuration flag is set.
    /// </summary>
    public class Vat8TaxReturn : CompanyDeclarationCalculator, IVat8TaxReturn
    {
        public Vat8TaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_VAT8;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "DeklaracjaVAT8";
    }
}
