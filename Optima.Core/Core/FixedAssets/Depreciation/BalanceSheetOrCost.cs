/*
 * Separates balance sheet from cost depreciation, numbered 1 and 2. No member is 0, so a
 * default-initialised variable of this type matches neither of them.
 */
namespace Optima.Core.FixedAssets.Depreciation
{
    public enum BalanceSheetOrCost
    {
        BalanceSheet = 1,
        Cost = 2
    }
}
