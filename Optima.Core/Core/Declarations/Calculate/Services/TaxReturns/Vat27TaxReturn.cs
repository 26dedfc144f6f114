using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Monthly VAT-27, calculated only while the "DeklaracjaVAT27" configuration flag is set.
    /// </summary>
    public class Vat27TaxReturn : CompanyDeclarationCalculator, IVat27TaxReturn
    {
        public Vat27TaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_VAT27;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "DeklaracjaVAT27";
    }
}
