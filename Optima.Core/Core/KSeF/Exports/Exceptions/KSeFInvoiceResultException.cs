/*
 * Declares four exception types that take only a message, covering invoice results, missing
 * reference numbers, and opening or closing online invoice sessions.
 */
using System;

namespace Optima.Core.KSeF.Exports.Exceptions
{
    public class KSeFInvoiceResultException : Exception
    {
        public KSeFInvoiceResultException(string message)
            : base(message)
        {
        }

    }

    /// <summary>
    /// Thrown by KSeFInvoiceMetadata.CheckReferenceNumbers when the invoice or session reference
    /// number is null or empty.
    /// </summary>
    public class MissingKSeFReferenceNumberException : Exception
    {
        public MissingKSeFReferenceNumberException(string message) : base(message)
        {
        }
    }
    public class OnlineInvoiceSessionCloseException : Exception
    {
        public OnlineInvoiceSessionCloseException(string message) : base(message)
        {
        }
    }
    public class OnlineInvoiceSessionOpenException : Exception
    {
        public OnlineInvoiceSessionOpenException(string message) : base(message)
        {
        }
    }
}
