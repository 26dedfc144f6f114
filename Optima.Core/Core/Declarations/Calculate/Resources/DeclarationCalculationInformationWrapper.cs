using Optima.Results.Messages;

namespace Optima.Core.Declarations.Calculate.Resources
{
    /// <summary>
    /// Success messages; each one names the declaration through placeholder {0}.
    /// </summary>
    public class DeclarationCalculationInformationWrapper
    {
        public InformationDto AdvancePaymentCalculated(string declarationName) => new(string.Format(DeclarationCalculationResources.AdvancePaymentCalculated, declarationName));

        public InformationDto TaxReturnCalculated(string declarationName) => new(string.Format(DeclarationCalculationResources.TaxReturnCalculated, declarationName));
    }
}
