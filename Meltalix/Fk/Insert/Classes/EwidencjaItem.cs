namespace Fk.Insert.Classes
{
    /// <summary>
    /// A VAT register (ewidencja) of InsERT GT: its id there and its name.
    /// </summary>
    public class EwidencjaItem
    {
        public int ID { get; set; }
        public string Nazwa { get; set; } = string.Empty;
        /// <summary>
        /// The kind of VAT transaction the register's entries take.
        /// </summary>
        public int TransakcjaVat { get; set; }

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
