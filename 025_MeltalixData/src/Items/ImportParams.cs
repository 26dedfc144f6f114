namespace Meltalix.Data.Items
{
    /// <summary>
    /// Settings of an import of online invoices into the accounting program.
    /// </summary>
    public class ImportParams
    {
    }
}
