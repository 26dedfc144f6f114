// Stand-in for the web scan service: a document it holds.
namespace Meltalix.Business.ExternalApi
{
    using System;

    public class ScanWebDocument
    {
        public string Indeks { get; set; }
        /// <summary>
        /// NIP of the client who sent the document.
        /// </summary>
        public string Nip { get; set; }
        public DateTime DataSkanowania { get; set; }
        public byte[] Pdf { get; set; }
        public string Xml { get; set; }
        public int Status { get; set; }
        public string EdiXml { get; set; }
    }
}
