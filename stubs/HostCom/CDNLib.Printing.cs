// Stand-in for the accounting host's COM automation API, library CDNLib: the host's printing of a
// document to a PDF file. The filter names the document by its key ("TrN_TrNID=12": a trade document);
// the stand-in lays out its header, lines and total as text on one PDF page.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CDNHlmn;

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
            File.WriteAllBytes(Plik, Pdf(lines));
        }

        /// <summary>A one-page PDF showing the lines in Helvetica.</summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = "BT /F1 11 Tf 50 800 Td 14 TL " + string.Concat(lines.Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T* ")) + "ET";
            var content = Encoding.GetEncoding(1252).GetBytes(text);
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                $"<< /Length {content.Length} >>\nstream\n",
            };
            using (var pdf = new MemoryStream())
            {
                void Write(string s) { var b = Encoding.GetEncoding(1252).GetBytes(s); pdf.Write(b, 0, b.Length); }
                var offsets = new List<long>();
                Write("%PDF-1.4\n");
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(pdf.Position);
                    Write($"{i + 1} 0 obj\n{objects[i]}");
                    if (i == objects.Length - 1)
                    {
                        pdf.Write(content, 0, content.Length);
                        Write("\nendstream");
                    }
                    Write("\nendobj\n");
                }

                var xref = pdf.Position;
                Write($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
                Write($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
                return pdf.ToArray();
            }
        }
    }
}
