namespace Fk.Insert.Classes
{
    /// <summary>
    /// A VAT register (ewidencja) of InsERT GT: its id there and its name.
    /// </summary>
    public class EwidencjaItem
    {
        public int ID { get; set; }
        public string Nazwa { get; set; } = string.Empty;

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
