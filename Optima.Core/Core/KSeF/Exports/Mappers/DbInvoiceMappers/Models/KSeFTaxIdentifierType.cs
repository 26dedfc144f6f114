/*
 * Lists tax identifier kinds with implicit values, NoTaxIdentifier being 0 and the default.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public enum KSeFTaxIdentifierType
    {
        NoTaxIdentifier,
        Tin,
        TinUE,
        OtherIdentifier
    }
}
