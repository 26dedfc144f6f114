using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Models;
using Optima.Core.Declarations.Calculate.Services.Common;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// Monthly CIT advance, calculated only while the "ZaliczkaCIT" configuration flag says the
    /// company submits it.
    /// </summary>
    public class Cit8AdvancePayment : CompanyDeclarationCalculator, ICit8AdvancePayment
    {
        public Cit8AdvancePayment(IDeclarationCalculationDataHelper dataHelper, IDeclarationCalculationHelper calculationHelper)
            : base(dataHelper, calculationHelper)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_CIT;
        protected override DeclarationPeriodKind PeriodKind => DeclarationPeriodKind.Month;
        protected override string ConfigurationKey => "ZaliczkaCIT";
        protected override bool IsAdvancePayment => true;
    }
}
