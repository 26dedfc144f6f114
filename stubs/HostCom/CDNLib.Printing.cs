// Stand-in for the accounting host's COM automation API, library CDNLib: the host's printing of a
// document to a PDF file. The filter names the document by its key ("TrN_TrNID=12": a trade document);
// the stand-in lays out its header, lines and total as text on one PDF page (PDFsharp).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using CDNHlmn;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace CDNLib
{
    public partial interface IWydruk
    {
        void Drukuj(int WydrukId, string Filtr, string Plik);
    }

    [ProgId("CDN.Wydruki")]
    public partial class Wydruk : HostObject, IWydruk
    {
        public void Drukuj(int WydrukId, string Filtr, string Plik)
        {
            if (!Filtr.Trim().StartsWith("TrN_", StringComparison.OrdinalIgnoreCase))
            {
                throw new COMException($"Wydruk {WydrukId}: nieobsługiwany filtr {Filtr}");
            }

            var dok = (DokumentHaMag)HostStore.Find(Login?.Firm, "CDN.DokumentyHaMag", Filtr).FirstOrDefault()
                ?? throw new COMException($"Wydruk {WydrukId}: brak dokumentu {Filtr}");
            var c = CultureInfo.InvariantCulture;
            var lines = new List<string>
            {
                $"Faktura {dok.NumerPelny}",
                $"Data wystawienia: {dok.DataWys:yyyy-MM-dd}",
                $"Sprzedawca: {Login?.Firm?.Name}",
                $"Nabywca: {dok.Podmiot?.Akronim} {dok.Podmiot?.Nazwa1} NIP {dok.Podmiot?.Nip}",
            };
            lines.AddRange(dok.Elementy.Cast<ElementHaMag>().Select(e =>
                string.Format(c, "{0}. {1} {2} x {3:0.00} = {4:0.00} ({5:0.##}%)", e.Lp, e.TowarNazwa, e.IloscJM, e.Cena0WD, e.WartoscNettoWal, e.Stawka)));
            lines.Add(string.Format(c, "Razem brutto: {0:0.00}", dok.RazemBruttoWal));
            Pdf(lines, Plik);
        }

        /// <summary>A one-page PDF showing the lines, with their Polish letters, in a font built into PDFsharp.</summary>
        private static void Pdf(IEnumerable<string> lines, string plik)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FailsafeFontResolver();
            using (var document = new PdfDocument())
            {
                // Uncompressed: PDFsharp's deflated streams fail their checksum under Mono.
                document.Options.NoCompression = true;
                document.Options.CompressContentStreams = false;
                var page = document.AddPage();
                using (var g = XGraphics.FromPdfPage(page))
                {
                    var font = new XFont("Segoe WP", 11);
                    var y = 50.0;
                    foreach (var line in lines)
                    {
                        g.DrawString(line, font, XBrushes.Black, 50, y);
                        y += 14;
                    }
                }

                document.Save(plik);
            }
        }
    }
}
