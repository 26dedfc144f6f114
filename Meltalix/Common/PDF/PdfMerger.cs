using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Collections.Generic;

namespace Common.PDF
{
    /// <summary>
    /// Joins PDF files into one, their pages in the order of the list.
    /// </summary>
    public static class PdfMerger
    {
        public static void Merge(List<string> files, string target)
        {
            using (var doc = new PdfDocument())
            {
                foreach (var file in files)
                    using (var src = PdfReader.Open(file, PdfDocumentOpenMode.Import))
                        foreach (var page in src.Pages)
                            doc.AddPage(page);
                doc.Save(target);
            }
        }
    }
}
