/*
 * Names four sales invoice document kinds by fixed six-digit numeric values.
 */
namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    public enum DocumentKind
    {
        SalesInvoiceSORelease = 302004,
        SalesInvoiceSalesOrder = 302008,
        SalesInvoiceAdvanceInvoice = 302200,
        SalesInvoiceAdvanceInvoiceValueCorrection = 302202
    }
}
