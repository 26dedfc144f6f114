using CDNDeklaracje;

namespace Optima.Core.Declarations.Pit.Dto
{
    /// <summary>
    /// An owner who settles on PIT-36, or on PIT-36L when taxed linearly.
    /// </summary>
    public class OwnerForPit36 : IOwner
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Linear { get; set; }
        public TypDeklarEnum TaxReturnType => Linear ? TypDeklarEnum.dUPL_PIT36_PIT36L : TypDeklarEnum.dPIT36_PIT36L;
        public int TaxReturnVersion => 1;
    }
}
