using CDNDeklaracje;
using Optima.Core.Declarations.Calculate.Resources;
using Optima.Core.Declarations.Calculate.Services.Common;
using Optima.Core.Declarations.Pit.Dto;
using System.Threading.Tasks;

namespace Optima.Core.Declarations.Calculate.Services.AdvancePayments
{
    /// <summary>
    /// PIT-36 advance for owners on the tax scale or on linear tax, gated by the "ZaliczkaPIT36"
    /// flag.
    /// </summary>
    public class Pit36AdvancePayment : OwnerDeclarationCalculator, IPit36AdvancePayment
    {
        public Pit36AdvancePayment(IDeclarationCalculationDataHelper dataHelper,
            IDeclarationCalculationHelper calculationHelper,
            IDeclarationCalculationResourceService resources)
            : base(dataHelper, calculationHelper, resources)
        {
        }

        protected override TypDeklarEnum DeclarationType => TypDeklarEnum.TypDeklar_ZaliczkaPIT36;
        protected override string ConfigurationKey => "ZaliczkaPIT36";
        protected override bool IsAdvancePayment => true;

        /// <summary>
        /// The query returns owners on either form of tax. DeclarationTypeFor then picks the
        /// advance type per owner.
        /// </summary>
        protected override async Task<IOwner[]> Owners(int year, int month) => await DataHelper.OwnersToCalculateDeclarationForPit36(year, month);

        /// <summary>An owner taxed linearly pays the PIT-36L advance.</summary>
        protected override TypDeklarEnum DeclarationTypeFor(IOwner owner) =>
            owner.TaxReturnType == TypDeklarEnum.dUPL_PIT36_PIT36L ? TypDeklarEnum.TypDeklar_ZaliczkaPIT36L : TypDeklarEnum.TypDeklar_ZaliczkaPIT36;
    }
}
