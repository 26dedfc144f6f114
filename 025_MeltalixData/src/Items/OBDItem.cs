using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A document file attached to an entry of the accounting program.
    /// </summary>
    public class OBDItem : IAddedObject
    {
        public int ID { get; set; }
        public string FilePath { get; set; }
        /// <summary>
        /// Id in the accounting program of the contractor the file is filed under.
        /// </summary>
        public string KontrahentId { get; set; }
        public string Tytul { get; set; }
        /// <summary>
        /// Id of the VAT register entry the file is attached to.
        /// </summary>
        public string RvatId { get; set; }
    }
}
