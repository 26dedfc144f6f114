// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespace KSeFConnector.Exceptions: the error
// the schema check of an invoice throws, with one entry per schema violation.
using System;
using System.Collections.Generic;

namespace KSeFConnector.Exceptions
{
    public class ValidationError
    {
        public string Message { get; set; }
        public int LineNumber { get; set; }
        public int LinePosition { get; set; }

        public override string ToString() => $"({LineNumber},{LinePosition}) {Message}";
    }

    public class SchemaValidationException : Exception
    {
        public SchemaValidationException(List<ValidationError> validationErrors)
            : base("The invoice does not match its schema: " + string.Join("; ", validationErrors))
        {
            ValidationErrors = validationErrors;
        }

        public List<ValidationError> ValidationErrors { get; }
    }
}
