// Stand-in for the OCR Windows service's client library (SpyService.Wrapper): an OCR run on demand
// over a client's new scans. Each file waiting in the client's purchase (and, when it scans sales,
// sale) folder is read by the OCR library, moved into the client's folder (with the invoice XML
// beside it, which the reader reads and which is no scan of its own) and becomes a document of the
// client. Built into the program, as it takes the program's types.
namespace SpyService.Wrapper
{
    using System;
    using System.IO;
    using System.Linq;
    using Common.Core.Interfaces;
    using Common.Core.Items;
    using Common.Enums;
    using Common.Scan.Classes;
    using Meltalix.DB.Model;
    using MeltalixOCR;
    using MeltalixOCR.DaneFaktury;
    using NHibernate;
    using SpyService.Wrapper.Property;

    public class ScanInvoiceWorkManual
    {
        private readonly ISession session;

        public ScanInvoiceWorkManual(ISession session)
        {
            this.session = session;
        }

        public void ScanOCR(IProgress<ProgressItem> progress, object param, ILoggerDialog dialog)
        {
            var klient = ((ScanInvoiceOcrParams)param).Klient;
            var paths = new ClientMainPathGenerator(klient);
            var files = Files(paths.ZakupPath.TmpDirFull).Select(f => (f, DaneFakturyType.Zakupowa))
                .Concat(klient.ScanSale ? Files(paths.SprzedazPath.TmpDirFull).Select(f => (f, DaneFakturyType.Sprzedazowa)) : new (string, DaneFakturyType)[0]).ToList();
            dialog.SetMaxValue(files.Count);
            SetZczytuje(klient, true);
            try
            {
                for (int i = 0; i < files.Count; i++)
                {
                    var (file, typ) = files[i];
                    var faktura = OcrReader.Read(file);
                    var pdf = Path.Combine(klient.FolderPath, Path.GetFileName(file));
                    File.Move(file, pdf);
                    if (File.Exists(OcrReader.XmlOf(file))) File.Move(OcrReader.XmlOf(file), OcrReader.XmlOf(pdf));
                    using (var transaction = session.BeginTransaction())
                    {
                        session.Save(new DaneFaktury
                        {
                            Kontrahent = klient, DaneFakturyType = typ, Status = DaneFakturyStatus.OPEN, DataSkanowania = DateTime.Now,
                            PrzetworzonoPlik = false, Local = true, PdfName = pdf, Xml = Faktura.SerializeObject(faktura)
                        });
                        transaction.Commit();
                    }
                    progress.Report(new ProgressItem { Value = i + 1, Message = $"Odczytano {Path.GetFileName(file)}" });
                }
            }
            finally
            {
                SetZczytuje(klient, false);
            }
            dialog.EndTask();
        }

        private static string[] Files(string dir)
        {
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Where(f => !f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).ToArray() : new string[0];
        }

        private void SetZczytuje(Kontrahenci klient, bool value)
        {
            using (var transaction = session.BeginTransaction())
            {
                klient.Zczytuje = value;
                session.Update(klient);
                transaction.Commit();
            }
        }
    }
}
