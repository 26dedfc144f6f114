using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Pit.Dto;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// PIT-28 advance for owners taxed by lump sum. It is gated by the "ZaliczkaPIT28"
    /// configuration flag.
    /// </summary>
    public class Pit28AdvancePayment : OwnerDeclarationCalculator, IPit28AdvancePayment
    {
        public Pit28AdvancePayment(IDeclarationCalculationDataHelper dataHelper,
            IDeclarationCalculationHelper calculationHelper,
            IDeclarationCalculationResourceService resources)
            : base(dataHelper, calculationHelper, resources)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_ZaliczkaPIT28;
        protected override string ConfigurationKey => "ZaliczkaPIT28";
        protected override bool IsAdvancePayment => true;

        /// <summary>
        /// Only owners whose form of tax in the month is the lump sum are returned.
        /// </summary>
        protected override async Task<IOwner[]> Owners(int year, int month) => await DataHelper.OwnersToCalculateDeclarationForPit28(year, month);

        /// <summary>
        /// Every owner gets the same advance type here.
        /// </summary>
        protected override TypDeklarEnum DeclarationTypeFor(IOwner owner) => TypDeklarEnum.TypDeklar_ZaliczkaPIT28;
    }
}
