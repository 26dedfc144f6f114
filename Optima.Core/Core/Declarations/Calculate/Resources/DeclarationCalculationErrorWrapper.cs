using System;
using Optima.Core.Abstractions;
using Optima.Results.Messages;

namespace Optima.Core.Declarations.Calculate.Resources
{
    /// <summary>
    /// Each error names the declaration (and the owner) and the exception's user-friendly text.
    /// </summary>
    public class DeclarationCalculationErrorWrapper
    {
        /// <summary>
        /// Argument order must follow the resource placeholders: {0} is the declaration and {1} the
        /// exception text. If the resource key is missing, string.Format throws.
        /// </summary>
        public ErrorDto AdvancePaymentUnexpectedException(Exception e, string declarationName) => new(string.Format(DeclarationCalculationResources.AdvancePaymentUnexpectedException, declarationName, e.GetComUserFriendlyMessage()));

        public ErrorDto TaxReturnUnexpectedException(Exception e, string declarationName) => new(string.Format(DeclarationCalculationResources.TaxReturnUnexpectedException, declarationName, e.GetComUserFriendlyMessage()));

        /// <summary>
        /// Owner variants use {0} for the declaration, {1} for the owner and {2} for the exception
        /// text.
        /// </summary>
        public ErrorDto AdvancePaymentUnexpectedExceptionForOwner(Exception e, string declarationName, string ownerName) => new(string.Format(DeclarationCalculationResources.AdvancePaymentUnexpectedExceptionForOwner, declarationName, ownerName, e.GetComUserFriendlyMessage()));

        public ErrorDto TaxReturnUnexpectedExceptionForOwner(Exception e, string declarationName, string ownerName) => new(string.Format(DeclarationCalculationResources.TaxReturnUnexpectedExceptionForOwner, declarationName, ownerName, e.GetComUserFriendlyMessage()));

        /// <summary>
        /// Names only the owner: {0} is the owner and {1} the exception text.
        /// </summary>
        public ErrorDto IncomeStatementUnexpectedException(Exception e, string ownerName) => new(string.Format(DeclarationCalculationResources.IncomeStatementUnexpectedException, ownerName, e.GetComUserFriendlyMessage()));

        /// <summary>
        /// Carries just the numeric permission id as {0}.
        /// </summary>
        public ErrorDto OperatorHasNoPermission(int permissionId) => new(string.Format(DeclarationCalculationResources.OperatorHasNoPermission, permissionId));
    }
}
