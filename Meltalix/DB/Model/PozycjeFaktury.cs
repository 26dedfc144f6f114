namespace Meltalix.DB.Model
{
    /// <summary>
    /// A line of a scanned document's items; a document with lines is marked on the list.
    /// </summary>
    public class PozycjeFaktury
    {
        public virtual int ID { get; set; }
        public virtual DaneFaktury Faktura { get; set; }
    }
}
