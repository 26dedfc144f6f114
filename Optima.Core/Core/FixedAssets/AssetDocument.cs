/*
 * Defines fixed asset kinds and asset document types as enums with explicit numeric values, whose
 * order in the code does not follow their values.
 */
namespace Optima.Core.FixedAssets
{
    public enum AssetType
    {
        All = 0,
        NormalAsset = 11,
        IntangibleAsset = 12,
    }

    public enum AssetDocumentType
    {
        None = 0,
        Receive = 4,
        ValueChange = 1,
        Depreciation = 3,
        Revaluation = 2,
        Liquidation = 5,
        Transfer = 6
    }
}
