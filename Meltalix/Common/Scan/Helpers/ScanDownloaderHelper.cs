/*
 * Asks the service for the client's documents by NIP, optionally limited to a date range, and
 * reports progress first as the document count and then once per document. A document whose row
 * already exists is not fetched or written again; a new one goes through Save, which writes the
 * PDF and stores the XML, status and scan date. DownloadOneInvoiceAgain uses the same Save for a
 * row that already exists.
 */
using Common.Core.Items;
using Common.Enums;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.DB;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common.Scan.Helpers
{
    /// <summary>
    /// Takes a client's documents from the web scan service (its address in the settings): each
    /// becomes a document of the client (type WWW, its PDF in the client's folder) the first time
    /// it is seen; Faktury then holds every document the service gave, with its invoice.
    /// </summary>
    public class ScanDownloaderHelper
    {
        private readonly Kontrahenci klient;
        private readonly ContextApp context;
        private readonly ScanWebService service;

        /// <summary>
        /// Filled by Download and never cleared, so a second call on the same helper adds to what
        /// the first one left.
        /// </summary>
        public Dictionary<Faktura, DaneFaktury> Faktury { get; } = new Dictionary<Faktura, DaneFaktury>();

        public ScanDownloaderHelper(Kontrahenci klient, ContextApp context)
        {
            this.klient = klient;
            this.context = context;
            // The service address is read from the settings once, when the helper is built.
            service = new ScanWebService(ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.SCAN_SERVICE_URL, context.DbSession));
        }

        public void Download(IProgress<ProgressItem> progress)
        {
            // Null for both bounds asks the service for the client's documents with no date range.
            Download(progress, null, null);
        }

        public void Download(IProgress<ProgressItem> progress, DateRangeItem zakres)
        {
            Download(progress, zakres.Start, zakres.End);
        }

        private void Download(IProgress<ProgressItem> progress, DateTime? od, DateTime? @do)
        {
            var documents = service.GetDocuments(klient.NIP, od, @do);
            progress?.Report(new ProgressItem { MaxValue = documents.Count });
            for (int i = 0; i < documents.Count; i++)
            {
                var indeks = documents[i].Indeks;
                // An existing row is matched by client, type WWW and the service's index, so one
                // index gives at most one new row per client.
                var df = context.DbSession.Query<DaneFaktury>().FirstOrDefault(d => d.Kontrahent.ID == klient.ID
                    && d.DaneFakturyType == DaneFakturyType.WWW && d.WebIndeks == indeks);
                if (df == null)
                {
                    df = new DaneFaktury { Kontrahent = klient, DaneFakturyType = DaneFakturyType.WWW, WebIndeks = indeks, PrzetworzonoPlik = false };
                    Save(df, documents[i]);
                }
                // For a row found in the database, the invoice comes from the XML stored there,
                // not from what the service just returned.
                Faktury[Faktura.DeserializeXml(df.Xml)] = df;
                // Value counts from 1, so the last report equals MaxValue: with 3 documents it
                // reports 1, 2, 3.
                progress?.Report(new ProgressItem { Value = i + 1, Message = $"Pobrano dokument {indeks}" });
            }
        }

        /// <summary>
        /// Takes the document's file and invoice from the service again, over what the row holds.
        /// </summary>
        public void DownloadOneInvoiceAgain(string indeks, DaneFaktury df)
        {
            Save(df, service.GetDocument(indeks));
        }

        public void SendEdiXml(string xml, string indeks)
        {
            service.SendEdiXml(indeks, xml);
        }

        private void Save(DaneFaktury df, ScanWebDocument document)
        {
            Directory.CreateDirectory(klient.FolderPath);
            // The file name comes from the index alone, so downloading the same document again
            // overwrites the same file.
            df.PdfName = Path.Combine(klient.FolderPath, "WWW_" + document.Indeks + ".pdf");
            // A document without a PDF still gets a file, with no bytes in it.
            File.WriteAllBytes(df.PdfName, document.Pdf ?? new byte[0]);
            df.Xml = document.Xml;
            df.Status = (DaneFakturyStatus)document.Status;
            df.DataSkanowania = document.DataSkanowania;
            // Each document is committed on its own, so documents saved before a failure stay
            // saved.
            using (var transaction = context.DbSession.BeginTransaction())
            {
                context.DbSession.SaveOrUpdate(df);
                transaction.Commit();
            }
        }
    }
}
