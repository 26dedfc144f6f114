/*
 * Separates OFFLINE errors from OTHER errors, with OFFLINE being 0 and so the default.
 */
namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    public enum KsefErrorType
    {
        OFFLINE,
        OTHER
    }
}
