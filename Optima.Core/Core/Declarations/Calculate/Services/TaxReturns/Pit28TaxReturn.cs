using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Pit.Dto;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.TaxReturns
{
    /// <summary>
    /// Yearly PIT-28 return for lump-sum owners. It uses the same owner query as the PIT-28
    /// advance, gated by "DeklaracjaPIT28".
    /// </summary>
    public class Pit28TaxReturn : OwnerDeclarationCalculator, IPit28TaxReturn
    {
        public Pit28TaxReturn(IDeclarationCalculationDataHelper dataHelper,
            IDeclarationCalculationHelper calculationHelper,
            IDeclarationCalculationResourceService resources)
            : base(dataHelper, calculationHelper, resources)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_PIT28;
        protected override string ConfigurationKey => "DeklaracjaPIT28";
        protected override bool IsAdvancePayment => false;

        protected override async Task<IOwner[]> Owners(int year, int month) => await DataHelper.OwnersToCalculateDeclarationForPit28(year, month);
    }
}
