/*
 * Lists identifier kinds for Entity3 with implicit values, None being 0 and the default.
 */
namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    public enum Entity3IdentifierType
    {
        None, TaxId, EUVatNumber, IdNumber, InternalId
    }
}
