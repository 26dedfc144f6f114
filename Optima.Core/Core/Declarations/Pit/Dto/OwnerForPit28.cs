using CDNDeklaracje;

namespace Optima.Core.Declarations.Pit.Dto
{
    /// <summary>
    /// An owner who settles on PIT-28 (lump-sum tax).
    /// </summary>
    public class OwnerForPit28 : IOwner
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public TypDeklarEnum TaxReturnType => TypDeklarEnum.TypDeklar_PIT28;
        public int TaxReturnVersion => 1;
    }
}
