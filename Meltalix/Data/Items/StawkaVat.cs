namespace Meltalix.Data.Items
{
    /// <summary>
    /// A VAT rate of the accounting program: its id there (of the program's own type: a number, or
    /// a Guid in nexo's SDK), its name (23, NP, ZW, ...) and its percent value.
    /// </summary>
    public class StawkaVat
    {
        public object ID { get; set; }
        public string Nazwa { get; set; } = string.Empty;
        public decimal Wartosc { get; set; }

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
