/*
 * EAN kinds, where None has the value 0 and is therefore the enum's default.
 */
namespace Optima.Core.Trade.Ean.Enums
{
    public enum EanType
    {
        None,
        E8,
        E13,
        E14
    }
}
