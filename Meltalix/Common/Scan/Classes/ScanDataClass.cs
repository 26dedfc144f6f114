using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using System;

namespace Common.Scan.Classes
{
    /// <summary>
    /// A row of the scanned-documents list: the document, the invoice read from it and, once it is
    /// in the accounting program, the entry's data there.
    /// </summary>
    public class ScanDataClass
    {
        public DaneFaktury DaneFaktury { get; set; }
        public Faktura Faktura { get; set; }
        public DateTime? DataDokumentu { get; set; }
        public DateTime? DataWplywu { get; set; }
        public string NumerDokumentu { get; set; }
        public int ID_Wpis { get; set; }
        public decimal Netto { get; set; }
        public decimal Vat { get; set; }
        public decimal Brutto { get; set; }
        public string Waluta { get; set; }
        public string IdKsiegowe { get; set; }
        public int PodmiotId { get; set; }
        /// <summary>
        /// 1: the contractor is in the accounting program, 0: it is not, 2: no NIP was read.
        /// </summary>
        public int KontrahentStatus { get; set; }
        /// <summary>
        /// The document has item lines.
        /// </summary>
        public bool IsPosition { get; set; }
        /// <summary>
        /// How much of what the OCR read stands in the entry: percent of the number and the date.
        /// </summary>
        public decimal ProcentRozpoznania { get; set; }

        /// <summary>
        /// Compares the number and date read by the OCR with the entry's, e.g. the same number and
        /// another date give 50.
        /// </summary>
        public void PoliczRozpocznanieInit()
        {
            int zgodne = 0;
            if (string.Equals(Faktura.NrFaktury.NrFaktury?.Trim(), NumerDokumentu?.Trim(), StringComparison.OrdinalIgnoreCase)) zgodne++;
            if (Faktura.Data.DataVal?.Date == DataDokumentu?.Date) zgodne++;
            ProcentRozpoznania = zgodne * 50;
        }
    }
}
