/*
 * Defines three fixed asset states with the explicit values 0, 1 and 2.
 */
namespace Optima.Core.FixedAssets
{
    public enum AssetState
    {
        InUse = 0,
        Disposed = 1,
        Sold = 2,
    }
}
