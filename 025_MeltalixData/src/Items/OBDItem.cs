using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A document file attached to an entry of the accounting program.
    /// </summary>
    public class OBDItem : IAddedObject
    {
        public int ID { get; set; }
        /// <summary>
        /// The entry (e.g. a VAT register record) the file is attached to.
        /// </summary>
        public int DokumentId { get; set; }
        public string NazwaPliku { get; set; } = string.Empty;
        public byte[] Plik { get; set; }
    }
}
