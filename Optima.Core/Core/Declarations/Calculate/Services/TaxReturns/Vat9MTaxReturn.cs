using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Monthly VAT-9M, calculated only while the "DeklaracjaVAT9M" configuration flag is set.
    /// </summary>
    public class Vat9MTaxReturn : CompanyDeclarationCalculator, IVat9MTaxReturn
    {
        public Vat9MTaxReturn(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_VAT9M;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "DeklaracjaVAT9M";
    }
}
