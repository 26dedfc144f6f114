/*
 * Pairs an invoice id with its KSeF invoice and session reference numbers and offers a guard that
 * throws when either number is absent.
 */
using Optima.Core.KSeF.Exports.Exceptions;

namespace Optima.Core.KSeF.Exports.Dto
{
    public class KSeFInvoiceMetadata
    {
        public int InvoiceId { get; set; }
        public string InvoiceReferenceNumber { get; set; }
        public string SessionReferenceNumber { get; set; }

        /// <summary>
        /// Create KSeF Invoice representation.
        /// </summary>
        public KSeFInvoiceMetadata(int invoiceId, string invoiceReferenceNumber, string sessionReferenceNumber)
        {
            InvoiceId = invoiceId;
            InvoiceReferenceNumber = invoiceReferenceNumber;
            SessionReferenceNumber = sessionReferenceNumber;
        }

        /// <summary>
        /// Check if InvoiceReferenceNumber/SessionReferenceNumber are empty
        /// </summary>
        public void CheckReferenceNumbers()
        {
            // The checks run in order, so when both numbers are missing only the invoice reference
            // number is reported; null and empty strings fail, but whitespace-only values pass.
            if (string.IsNullOrEmpty(InvoiceReferenceNumber))
            {
                // The message names the missing property and the id, for example "There is no
                // InvoiceReferenceNumber for invoice id 42".
                throw new MissingKSeFReferenceNumberException($"There is no {nameof(InvoiceReferenceNumber)} for invoice id {InvoiceId}");
            }

            if (string.IsNullOrEmpty(SessionReferenceNumber))
            {
                throw new MissingKSeFReferenceNumberException($"There is no {nameof(SessionReferenceNumber)} for invoice id {InvoiceId}");
            }
          
        }
    }
}
