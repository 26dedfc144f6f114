using Meltalix.Business.MeltalixLite;
using Meltalix.DB.Model;

namespace Common.Konektor.Classes
{
    /// <summary>
    /// A row of the web panels: a document sent in through the web and its invoice read from the
    /// document's XML.
    /// </summary>
    public class DaneWebClass
    {
        public DaneFaktury DaneFaktury { get; set; }
        public Faktura Faktura { get; set; }
    }
}
