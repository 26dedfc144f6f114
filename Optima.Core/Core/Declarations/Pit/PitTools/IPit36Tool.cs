/*
 * Supplies the values that differ between PIT-36 variants: the standard and linear declaration
 * types, a permission id for each, and warnings for no owners, for a declaration type with no
 * checked configuration, and for flat records.
 */
using CDNDeklaracje;
using Optima.Results.Messages;

namespace Optima.Core.Declarations.Pit.PitTools
{
    public interface IPit36Tool
    {
        TypDeklarEnum PitType { get; }
        TypDeklarEnum PitLinearType { get; }
        int PermissionsIdPit36 { get; }
        int PermissionsIdPit36L { get; }

        WarningDto GetNoOwnersWarning();
        WarningDto GetNoCheckedConfigurationWarning(TypDeklarEnum declarationType);
        WarningDto GetFlatRecordWarningForPit36();
        WarningDto GetFlatRecordWarningForPit36L();
    }
}
