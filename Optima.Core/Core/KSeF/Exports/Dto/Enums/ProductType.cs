/*
 * Distinguishes a Service from an Item, with Service being 0 and the default.
 */
namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    public enum ProductType
    {
        Service, Item
    }
}
