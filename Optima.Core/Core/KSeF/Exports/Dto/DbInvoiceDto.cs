/*
 * Immutable holder of one invoice identifier, which is set once in the constructor.
 */
namespace Optima.Core.KSeF.Exports.Dto
{
    public class DbInvoiceDto
    {
        public int InvoiceId { get; private set; }

        public DbInvoiceDto(int invoiceId)
        {
            InvoiceId = invoiceId;
        }
    }
}
