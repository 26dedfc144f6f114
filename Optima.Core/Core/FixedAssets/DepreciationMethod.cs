/*
 * Lists depreciation methods with explicit values, DoNotDepreciate being 0 and so the default.
 */
namespace Optima.Core.FixedAssets
{
    public enum DepreciationMethod
    {
        DoNotDepreciate = 0,
        Linear = 1,
        Degressive = 2,
        OneTime = 3,
        Natural = 4
    }
}
