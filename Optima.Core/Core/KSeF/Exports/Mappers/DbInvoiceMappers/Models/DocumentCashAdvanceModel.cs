/*
 * FullDocumentNumber starts empty, while KSeFNumber stays null until assigned.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentCashAdvanceModel
    {
        public string FullDocumentNumber { get; set; } = string.Empty;
        public string KSeFNumber { get; set; }
    }
}
