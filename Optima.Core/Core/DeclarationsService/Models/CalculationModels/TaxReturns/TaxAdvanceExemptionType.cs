/*
 * Tax advance exemption states: a coarse TaxAdvanceExemptionType, and a detailed type whose
 * members pair an age group or a special case with an exemption state. Both use None as zero.
 */
namespace Optima.Core.DeclarationsService.Models.CalculationModels.TaxReturns
{
    public enum TaxAdvanceExemptionType
    {
        None = 0,
        FullExemption = 1,
        ExemptionLimitExceeded = 2,
    }

    public enum TaxAdvanceExemptionDetailedType
    {
        None = 0,
        Under26WithoutExemption = 1,
        Under26WithExemption = 2,
        Under26ExemptionLimitExceeded = 3,
        RetirementAgeWithoutExemption = 4,
        SpecialCaseWithExemption = 5,
        RetirementAgeExemptionLimitExceeded = 6,
        RetirementAgeWithExemption = 7
    }
}
