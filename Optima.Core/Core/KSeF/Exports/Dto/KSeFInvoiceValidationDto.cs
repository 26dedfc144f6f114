/*
 * Result of an invoice validation: a validity flag, plus an optional list of validation errors and
 * an optional message.
 */
using KSeFConnector.Exceptions;
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports.Dto
{
    public class KSeFInvoiceValidationDto
    {
        public bool IsValid { get; set; }
        public List<ValidationError> ValidationErrors { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Both optional arguments default to null, so ValidationErrors may be null even when
        /// IsValid is false.
        /// </summary>
        public KSeFInvoiceValidationDto(bool isValid, List<ValidationError> validationErrors = default,
            string errorMessage = default)
        {
            IsValid = isValid;
            ValidationErrors = validationErrors;
            ErrorMessage = errorMessage;
        }
    }
}
