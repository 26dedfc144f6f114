/*
 * Describes a tax return owner with a settable id and name and a read-only tax return type and
 * version.
 */
using CDNDeklaracje;

namespace Optima.Core.Declarations.Pit.Dto
{
    public interface IOwner
    {
        int Id { get; set; }
        string Name { get; set; }
        TypDeklarEnum TaxReturnType { get; }
        int TaxReturnVersion { get; }
    }
}
