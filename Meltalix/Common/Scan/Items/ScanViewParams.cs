using Meltalix.Business;
using Meltalix.DB.Model;

namespace Common.Scan.Items
{
    /// <summary>
    /// What a part of the document window shows: the program's context and the scanned document.
    /// </summary>
    public class ScanViewParams
    {
        public ContextApp Context { get; set; }
        public DaneFaktury DaneFaktury { get; set; }
    }
}
