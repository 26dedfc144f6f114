namespace Meltalix.Data.Items
{
    /// <summary>
    /// A cash or bank entry of the accounting program.
    /// </summary>
    public class ZapisKBItem
    {
    }
}
