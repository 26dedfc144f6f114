namespace Meltalix.Data.Items
{
    /// <summary>
    /// A printout template of the accounting program.
    /// </summary>
    public class WydrukDaneClass
    {
    }
}
