/*
 * Selects the EAN length; values 1, 2 and 3 give 8, 13 and 14 digits.
 */
namespace Optima.Core.Trade.Ean.Enums
{
    public enum EanType
    {
        E8 = 1, E13, E14
    }
}
