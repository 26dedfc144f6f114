namespace Meltalix.Data.Items
{
    /// <summary>
    /// A VAT rate of the accounting program: its id there, its name (23, NP, ZW, ...) and its percent value.
    /// </summary>
    public class StawkaVat
    {
        public int ID { get; set; }
        public string Nazwa { get; set; } = string.Empty;
        public decimal Wartosc { get; set; }

        public override string ToString()
        {
            return Nazwa;
        }
    }
}
