// Stand-in for the web scan service: the documents clients send in through the web (PDF, the
// invoice read from it as XML, status), kept per service address in an in-process store shared
// like the server by every client; the program downloads them and sends back the approved
// document's EDI XML.
namespace Meltalix.Business.ExternalApi
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    public class ScanWebService
    {
        static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, ScanWebDocument>> stores =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, ScanWebDocument>>();

        readonly ConcurrentDictionary<string, ScanWebDocument> documents;

        public ScanWebService(string url)
        {
            documents = stores.GetOrAdd(url ?? string.Empty, u => new ConcurrentDictionary<string, ScanWebDocument>());
        }

        /// <summary>
        /// A document sent in through the web; it gets the next index of the service.
        /// </summary>
        public string Add(ScanWebDocument document)
        {
            document.Indeks = (documents.Count + 1).ToString();
            documents[document.Indeks] = document;
            return document.Indeks;
        }

        /// <summary>
        /// The client's documents scanned in the range (either end open when null).
        /// </summary>
        public List<ScanWebDocument> GetDocuments(string nip, DateTime? from, DateTime? to)
        {
            return documents.Values.Where(d => d.Nip == nip && (from == null || d.DataSkanowania.Date >= from.Value.Date)
                && (to == null || d.DataSkanowania.Date <= to.Value.Date)).OrderBy(d => d.DataSkanowania).ToList();
        }

        public ScanWebDocument GetDocument(string indeks)
        {
            if (!documents.TryGetValue(indeks ?? string.Empty, out var document))
                throw new InvalidOperationException($"Brak dokumentu {indeks} w serwisie");
            return document;
        }

        public void SendEdiXml(string indeks, string xml)
        {
            GetDocument(indeks).EdiXml = xml;
        }
    }
}
