namespace Meltalix.Data.Items
{
    /// <summary>
    /// An interest note of the accounting program.
    /// </summary>
    public class NotaOdsetkItem
    {
        public string Numer { get; set; } = string.Empty;
    }
}
