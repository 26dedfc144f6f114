namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// The caller's choices for a plan or document: which assets, whether fully depreciated ones
    /// are skipped (and on which side), and whether booked write-offs count.
    /// </summary>
    public class DepreciationAdditionalParameters
    {
        public AssetType StWn { get; set; }
        public bool SkipFullyDepreciatedFixedAssets { get; set; }
        public BalanceSheetOrCost SkipFullyDepreciatedFixedAssetsMode { get; set; }
        public bool IncludeExistingDocumentsWriteOffs { get; set; }
    }
}
