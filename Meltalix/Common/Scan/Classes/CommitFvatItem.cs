using Common.Core.Items;
using MeltalixOCR.DaneFaktury;

namespace Common.Scan.Classes
{
    /// <summary>
    /// A checked invoice handed back from the document window to be committed: the row, the
    /// invoice as approved and how it was approved.
    /// </summary>
    public class CommitFvatItem
    {
        public ScanDataClass Data { get; set; }
        public Faktura FaktutaNew { get; set; }
        /// <summary>
        /// The document is not to be posted.
        /// </summary>
        public bool NieDoKsiegowania { get; set; }
        /// <summary>
        /// An entry already in the accounting program was changed.
        /// </summary>
        public bool Edit { get; set; }
        /// <summary>
        /// The invoice as EDI XML, sent back to the web scan service.
        /// </summary>
        public string EdiXML { get; set; }
        public ScanViewerSettings ScanViewerSettings { get; set; }
    }
}
