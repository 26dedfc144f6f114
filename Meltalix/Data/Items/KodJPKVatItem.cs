namespace Meltalix.Data.Items
{
    /// <summary>
    /// A JPK_VAT code chosen for a register entry.
    /// </summary>
    public class KodJPKVatItem
    {
        public int Id { get; set; }
        /// <summary>
        /// The code as the JPK_VAT file and the online invoices name it, e.g. GTU_01 or TP.
        /// </summary>
        public string Kod { get; set; } = string.Empty;
    }
}
