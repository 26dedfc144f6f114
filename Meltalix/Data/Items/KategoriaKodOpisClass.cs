namespace Meltalix.Data.Items
{
    /// <summary>
    /// A category of the accounting program: id, code and description.
    /// </summary>
    public class KategoriaKodOpisClass
    {
        public int ID { get; set; }
        public string Kod { get; set; } = string.Empty;
        public string Opis { get; set; } = string.Empty;
    }
}
