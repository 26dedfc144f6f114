using Optima.Results.Messages;

namespace Optima.Core.Declarations.Calculate.Resources
{
    public class DeclarationCalculationWarningWrapper
    {
        public WarningDto OwnerDoesntHaveIndividualBankAccountForTaxReturn(string ownerName) => new(string.Format(DeclarationCalculationResources.OwnerDoesntHaveIndividualBankAccountForTaxReturn, ownerName));

        public WarningDto OwnerDoesntHaveIndividualBankAccountForAdvancePayment(string ownerName) => new(string.Format(DeclarationCalculationResources.OwnerDoesntHaveIndividualBankAccountForAdvancePayment, ownerName));
    }
}
