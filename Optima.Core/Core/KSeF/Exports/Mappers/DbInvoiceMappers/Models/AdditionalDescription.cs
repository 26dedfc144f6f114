/*
 * Key/value pair of strings, each defaulting to an empty string.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class AdditionalDescription
    {
        public string Key { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
