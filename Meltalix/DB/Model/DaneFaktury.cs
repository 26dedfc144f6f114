using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A scanned document of a client: its PDF, the invoice read from it (XML of the OCR model),
    /// where it came from and how far it has got on its way into the accounting program.
    /// </summary>
    public class DaneFaktury
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual DaneFakturyType DaneFakturyType { get; set; }
        public virtual DaneFakturyStatus? Status { get; set; }
        public virtual DateTime? DataSkanowania { get; set; }
        public virtual bool? PrzetworzonoPlik { get; set; }
        public virtual string Xml { get; set; }
        /// <summary>
        /// The XML as it was before the last approval.
        /// </summary>
        public virtual string NewXml { get; set; }
        public virtual string PdfName { get; set; }
        /// <summary>
        /// Index of the document in the web scan service; empty for a local one.
        /// </summary>
        public virtual string WebIndeks { get; set; }
        public virtual bool Local { get; set; }
        public virtual bool NieKsiegowac { get; set; }
        /// <summary>
        /// Id of the document's entry in the accounting program.
        /// </summary>
        public virtual string IdDokProgramFK { get; set; }
        public virtual StatusRozliczeniaKB StatusRozlKB { get; set; }
        public virtual EODStatus? StatusEOD { get; set; }
        public virtual int OcrTime { get; set; }
        public virtual int WorkingTimeBySpr { get; set; }
        public virtual decimal KosztPracowniczy { get; set; }
        public virtual int? Poprawil { get; set; }
        public virtual DateTime? DataPoprawienia { get; set; }
        public virtual int CzasPoprawiania { get; set; }
        public virtual string Zatwierdzil { get; set; }
        public virtual DateTime? DataZatwierdzenia { get; set; }
        public virtual int CzasWprowadzenia { get; set; }
        public virtual Users User { get; set; }
        public virtual string Notatka { get; set; }
        /// <summary>
        /// The invoice's number in the e-invoice service (KSeF), for one downloaded from there.
        /// </summary>
        public virtual string NumerKsef { get; set; }
        /// <summary>
        /// The user who is to accept the document in the electronic document flow (EOD).
        /// </summary>
        public virtual Users AkceptujacyEOD { get; set; }
    }
}
