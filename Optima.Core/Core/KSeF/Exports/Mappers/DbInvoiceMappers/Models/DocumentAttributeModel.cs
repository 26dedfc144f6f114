/*
 * A code/value string pair; both start empty, so neither is null unless assigned.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentAttributeModel
    { 
        public string AttributeCode { get; set; } = string.Empty;
        public string AttributeValue { get; set; } = string.Empty;
    }
}
