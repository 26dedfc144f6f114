namespace Meltalix.Data.Items
{
    /// <summary>
    /// A key and its display value.
    /// </summary>
    public class KeyValueItem
    {
    }
}
