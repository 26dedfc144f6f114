namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns.Pit11Models
{
    /// <summary>
    /// Position of a payout on the PIT-R attachment (PDP_PITR); the tax-free amounts of points 16
    /// and 17 are counted apart from the amount paid.
    /// </summary>
    public enum PositionOnPitRType
    {
        TaxFreeAmountOrTaxAdvancesPT16 = 16,
        TaxFreeAmountOrTaxAdvancesPT17 = 17
    }
}
