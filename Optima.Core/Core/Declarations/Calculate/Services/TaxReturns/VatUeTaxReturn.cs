using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Monthly VAT-UE, calculated only while the "DeklaracjaVATUE" configuration flag is set.
    /// </summary>
    public class VatUeTaxReturn : CompanyDeclarationCalculator, IVatUeTaxReturn
    {
        public VatUeTaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_VATUE;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "DeklaracjaVATUE";
    }
}
