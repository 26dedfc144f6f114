using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using System.Globalization;

namespace Fk.Optima.Wydruki
{
    /// <summary>
    /// The program's own printout of an interest note: its number, date and contractor, a row per
    /// late document (amount, due and paid dates, days late, interest) and the total interest, on
    /// one PDF page.
    /// </summary>
    public class NotaOdsetkowaReport : ICustomReport
    {
        private NotaOdsetkItem nota;

        public void Init(NotaOdsetkItem nota)
        {
            this.nota = nota;
        }

        public void ExportToPdfFile(string fileName)
        {
            // The fonts built into PDFsharp, so the printout needs none of the system's.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FailsafeFontResolver();
            var c = CultureInfo.InvariantCulture;
            using (var document = new PdfDocument())
            {
                // Uncompressed: PDFsharp's deflated streams fail their checksum under Mono.
                document.Options.NoCompression = true;
                document.Options.CompressContentStreams = false;
                document.Info.Title = "Nota odsetkowa " + nota.Numer;
                var page = document.AddPage();
                using (var g = XGraphics.FromPdfPage(page))
                {
                    var font = new XFont("Segoe WP", 9);
                    var y = 50.0;
                    void Line(double x, params string[] texts)
                    {
                        for (int i = 0; i < texts.Length; i++)
                            g.DrawString(texts[i], font, XBrushes.Black, x + i * 80, y);
                        y += 14;
                    }

                    g.DrawString("Nota odsetkowa " + nota.Numer, new XFont("Segoe WP", 14, XFontStyleEx.Bold), XBrushes.Black, 40, y);
                    y += 24;
                    Line(40, $"Data: {nota.Data:yyyy-MM-dd}");
                    Line(40, $"Kontrahent: {nota.PodmiotNazwa}, NIP {nota.PodmiotNip}");
                    y += 10;
                    Line(40, "Dokument", "Kwota", "Termin", "Zapłacono", "Dni zwłoki", "Odsetki");
                    foreach (var p in nota.Pozycje)
                        Line(40, p.Dokument, p.Kwota.ToString("0.00", c), p.Termin.ToString("yyyy-MM-dd"), p.DataZaplaty?.ToString("yyyy-MM-dd") ?? "-",
                            p.DniZwloki.ToString(), p.Odsetki.ToString("0.00", c));
                    y += 10;
                    Line(40, "Razem odsetki: " + nota.Razem.ToString("0.00", c));
                }

                document.Save(fileName);
            }
        }
    }
}
