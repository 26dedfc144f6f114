using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Pit.Dto;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Yearly PIT-36 return, shown as "PIT-36". It covers owners on the tax scale or linear tax,
    /// gated by "DeklaracjaPIT36".
    /// </summary>
    public class Pit36TaxReturn : OwnerDeclarationCalculator, IPit36TaxReturn
    {
        public Pit36TaxReturn(IDeclarationCalculationDataHelper dataHelper,
            IDeclarationCalculationHelper calculationHelper,
            IDeclarationCalculationResourceService resources)
            : base(dataHelper, calculationHelper, resources)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.dPIT36_PIT36L;
        protected override string ConfigurationKey => "DeklaracjaPIT36";
        protected override bool IsAdvancePayment => false;

        protected override async Task<IOwner[]> Owners(int year, int month) => await DataHelper.OwnersToCalculateDeclarationForPit36(year, month);
    }
}
