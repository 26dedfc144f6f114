// Stand-in for the document scanner the program drives (a device): the pages put into its feeder
// (Podajnik) are scanned into the client's folder of new purchase or sale documents, one PDF a
// page, where the OCR service reads them. Built into the program, as it takes the program's types.
namespace Common.Scaning
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using Common.Scan.Classes;
    using Common.UI;
    using Meltalix.Business;
    using Meltalix.DB.Model;

    public class MainScanning
    {
        /// <summary>
        /// The pages lying in the scanner's feeder.
        /// </summary>
        public static ConcurrentQueue<byte[]> Podajnik { get; } = new ConcurrentQueue<byte[]>();

        private readonly Kontrahenci klient;
        private readonly ContextApp context;

        public MainScanning(Kontrahenci klient, ContextApp context)
        {
            this.klient = klient;
            this.context = context;
        }

        public void Scan(bool sprzedaz)
        {
            var paths = new ClientMainPathGenerator(klient);
            var dir = sprzedaz ? paths.SprzedazPath.TmpDirFull : paths.ZakupPath.TmpDirFull;
            Directory.CreateDirectory(dir);
            int count = 0;
            while (Podajnik.TryDequeue(out var page))
            {
                File.WriteAllBytes(Path.Combine(dir, $"Skan_{DateTime.Now:yyyyMMdd_HHmmss}_{++count}.pdf"), page);
            }
            if (count == 0) CommonDialogs.MessageBoxInfo("Brak dokumentów w podajniku skanera");
            context.AddLog($"Zeskanowano {count} stron klienta {klient.OptimaLogin}");
        }
    }
}
