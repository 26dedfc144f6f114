/*
 * Defines a two-member enum; its default value, zero, is Faktura, so unset fields read as Faktura.
 */
namespace Common.FK.Core
{
    public enum RodzajWydruku
    {
        Faktura,
        NotaOdsetkowa
    }
}
