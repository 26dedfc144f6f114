namespace Meltalix.Data.Items
{
    /// <summary>
    /// A JPK_VAT code chosen for a register entry.
    /// </summary>
    public class KodJPKVatItem
    {
        public int Id { get; set; }
    }
}
