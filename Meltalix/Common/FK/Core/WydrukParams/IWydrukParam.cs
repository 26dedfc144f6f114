/*
 * Declares a read-only contract through which each implementer reports which RodzajWydruku value
 * it belongs to.
 */
namespace Common.FK.Core.WydrukParams
{
    public interface IWydrukParam
    {
        RodzajWydruku Rodzaj { get; }
    }
}
