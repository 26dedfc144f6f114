using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A document file attached to an entry of the accounting program.
    /// </summary>
    public class OBDItem : IAddedObject
    {
        public int ID { get; set; }
        public string FilePath { get; set; } = string.Empty;
        public string KontrahentId { get; set; } = string.Empty;
        public string Tytul { get; set; } = string.Empty;
        /// <summary>
        /// The id of the VAT register entry the file belongs to.
        /// </summary>
        public string RvatId { get; set; } = string.Empty;
    }
}
