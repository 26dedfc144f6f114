using System;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A late document on an interest note, with the interest charged for it.
    /// </summary>
    public class NotaOdsetkPozycjaItem
    {
        public string Dokument { get; set; } = string.Empty;
        public decimal Kwota { get; set; }
        public DateTime Termin { get; set; }
        /// <summary>
        /// The day the document was paid; null while it is unpaid.
        /// </summary>
        public DateTime? DataZaplaty { get; set; }
        public int DniZwloki { get; set; }
        public decimal Odsetki { get; set; }
    }
}
