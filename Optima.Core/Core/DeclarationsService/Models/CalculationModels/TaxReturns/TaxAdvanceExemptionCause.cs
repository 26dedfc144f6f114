/*
 * Causes of a tax advance exemption, with None as zero.
 */
namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns
{
    public enum TaxAdvanceExemptionCause
    {
        None = 0,
        Under26Age = 1,
        RetireeWithoutPension = 2,
        HavingFourChildren = 3,
        ReturningToCountry = 4
    }
}
