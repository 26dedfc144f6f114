using Common.Enums;
using System.Collections.Generic;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A client of the accounting office, with its debt-collection state and its tax parameters.
    /// </summary>
    public class Kontrahenci
    {
        public virtual int ID { get; set; }
        public virtual string OptimaLogin { get; set; }
        public virtual string NIP { get; set; }
        /// <summary>The client's name (the seller of its online invoices).</summary>
        public virtual string Nazwa { get; set; }
        public virtual string BazaBiuraKod { get; set; }
        public virtual string Email { get; set; }
        public virtual string WindykacjaEmail { get; set; }
        public virtual bool Aktywny { get; set; } = true;
        public virtual bool Usuniety { get; set; }
        public virtual bool Zablokowany { get; set; }
        public virtual StatusKlienta StatusKlienta { get; set; }
        public virtual SchematWindykacji SchematWindykacji { get; set; }
        public virtual IList<SchematWindFakturaFk> FakturyWindykacja { get; set; } = new List<SchematWindFakturaFk>();
        public virtual IList<PodatnikParametry> PodatnikParametry { get; set; } = new List<PodatnikParametry>();
        public virtual bool WystawiajFakturyAuto { get; set; }
        public virtual string FaktobotKntAkronim { get; set; }
        public virtual string FaktobotCennikZaFvat { get; set; }
        public virtual FaktobotZliczajFakturyZ FaktobotZliczajFakturyZ { get; set; }
        public virtual bool FaktobotLiczSprzedaz { get; set; }
        public virtual string DefDokumentuAutoFaktury { get; set; }
        public virtual string FormaPlatnosciAutoFaktury { get; set; }
        public virtual KontrahenciParams Params { get; set; }
        public virtual IList<PlatnosciKnt> PlatnosciKnt { get; set; } = new List<PlatnosciKnt>();
        public virtual IList<RejestrCzynnosci> RejestrCzynnosciKnt { get; set; } = new List<RejestrCzynnosci>();
        /// <summary>
        /// The client's folder of scanned documents.
        /// </summary>
        public virtual string FolderPath { get; set; }
        public virtual bool ScanSale { get; set; }
        /// <summary>
        /// Set while the OCR reads the client's documents.
        /// </summary>
        public virtual bool? Zczytuje { get; set; }
        /// <summary>
        /// The client's token for the e-invoice service (KSeF).
        /// </summary>
        public virtual string KsefToken { get; set; }
        /// <summary>
        /// Id of the client in the accounting office's own database, kept with BazaBiuraKod.
        /// </summary>
        public virtual string BazaBiuraID { get; set; }
    }
}
