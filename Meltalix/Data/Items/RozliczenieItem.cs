namespace Meltalix.Data.Items
{
    /// <summary>
    /// A payment that settles (part of) a settlement entry.
    /// </summary>
    public class RozliczenieItem
    {
    }
}
