using Common.FK.Items;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fk.Insert.Classes
{
    /// <summary>
    /// A VAT register entry for InsERT GT: the document, its contractor and lines, posted to the
    /// register EwidencjaID, which must be of the entry's kind (purchase or sales).
    /// </summary>
    public class RejestrVatInsertItem : RejestrVatBase<PozycjaVat>, ICloneable
    {
        public int EwidencjaID { get; set; }
        public int TransakcjaVat { get; set; }

        /// <summary>
        /// The contractor of the entry (the same as Kontrahent).
        /// </summary>
        public IKontrahentItem Podmiot
        {
            get { return Kontrahent; }
            set { Kontrahent = value; }
        }

        public string Uwagi { get; set; } = string.Empty;
        public KategoriaKodOpisClass Kategoria { get; set; }
        public bool OdliczajVatPoZaplaceniu { get; set; }
        public DateTime DataOtrzymania { get; set; }
        public DateTime? DataZaplaty { get; set; }
        public DateTime DataZakDostawy { get; set; }
        public DateTime Termin { get; set; }
        public bool TerminCheck { get; set; }
        public int RokVat { get; set; }
        public int MiesiacVat { get; set; }
        public bool NiePodlegaKsiegowaniu { get; set; }
        public bool VatRozliczanyPrzezUslugobiorce { get; set; }
        public bool VatZwroconyPodroznym { get; set; }
        /// <summary>
        /// The purchase kind; null on sales entries.
        /// </summary>
        public DaneClass Rodzaj { get; set; }
        public SposobOdliczenia SposobOdliczenia { get; set; }
        public PrzypadekSzczegolny PrzypadekSzczegolny { get; set; }
        public PrzypadekSzczegolnyPit PrzypadekSzczegolnyPit { get; set; }
        public string OznaczenieDokumentu { get; set; }

        /// <summary>
        /// When set, the saved entry is linked both ways with the entry PowiazaniaId.
        /// </summary>
        public bool DodajPowiazania { get; set; }
        public string PowiazaniaId { get; set; }

        /// <summary>
        /// The exchange rate (0: none) and its date.
        /// </summary>
        public decimal KursWaluty { get; set; }
        public DateTime DataKursu { get; set; }

        /// <summary>
        /// When set, the entry is posted with a decree of the type DekretTyp, dated DataDekretacji,
        /// with the account lines PozycjeKontowe.
        /// </summary>
        public bool Dekretuj { get; set; }
        public TypDekretu DekretTyp { get; set; }
        public DateTime DataDekretacji { get; set; }
        public List<KontoItem> PozycjeKontowe { get; set; }
        public bool KontrolaBilansowania { get; set; }

        /// <summary>
        /// A copy with its own list of copied lines.
        /// </summary>
        public object Clone()
        {
            var copy = (RejestrVatInsertItem)MemberwiseClone();
            copy.Pozycje = Pozycje.Select(p => (PozycjaVat)p.Clone()).ToList();
            return copy;
        }
    }
}
