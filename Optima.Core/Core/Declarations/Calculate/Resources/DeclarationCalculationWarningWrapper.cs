using Optima.Results.Messages;

namespace Optima.Core.Declarations.Calculate.Resources
{
    /// <summary>
    /// Builds the calculation warnings from localized templates. Each argument fills the
    /// placeholder at its own position, so reordering a method's parameters changes the message
    /// text.
    /// </summary>
    public class DeclarationCalculationWarningWrapper
    {
        public WarningDto OwnerDoesntHaveIndividualBankAccountForTaxReturn(string ownerName) => new(string.Format(DeclarationCalculationResources.OwnerDoesntHaveIndividualBankAccountForTaxReturn, ownerName));

        public WarningDto OwnerDoesntHaveIndividualBankAccountForAdvancePayment(string ownerName) => new(string.Format(DeclarationCalculationResources.OwnerDoesntHaveIndividualBankAccountForAdvancePayment, ownerName));

        public WarningDto CompanyDoesntSubmitTaxReturn(string declarationName) => new(string.Format(DeclarationCalculationResources.CompanyDoesntSubmitTaxReturn, declarationName));

        public WarningDto CompanyDoesntSubmitAdvancePayment(string declarationName) => new(string.Format(DeclarationCalculationResources.CompanyDoesntSubmitAdvancePayment, declarationName));

        /// <summary>
        /// Declaration name first, then the period, to match the template's placeholders.
        /// </summary>
        public WarningDto TaxReturnLocked(string declarationName, string period) => new(string.Format(DeclarationCalculationResources.TaxReturnLocked, declarationName, period));

        public WarningDto AdvancePaymentLocked(string declarationName, string period) => new(string.Format(DeclarationCalculationResources.AdvancePaymentLocked, declarationName, period));

        public WarningDto NoOwners(string declarationName) => new(string.Format(DeclarationCalculationResources.NoOwners, declarationName));

        /// <summary>
        /// The template takes the declaration name, the owner name and the period, in that order.
        /// </summary>
        public WarningDto OwnerDeclarationCalculatedAlready(string declarationName, string ownerName, string period) => new(string.Format(DeclarationCalculationResources.OwnerDeclarationCalculatedAlready, declarationName, ownerName, period));
    }
}
