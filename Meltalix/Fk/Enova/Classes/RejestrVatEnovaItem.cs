using Common.FK.Items;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Collections.Generic;

namespace Fk.Enova.Classes
{
    /// <summary>
    /// A document of enova's VAT register: NumerDokumentu is the invoice's number, Dokument the
    /// number enova gives it by its definition once posted.
    /// </summary>
    public class RejestrVatEnovaItem : RejestrVatBase<PozycjaVatEnova>
    {
        /// <summary>
        /// The contractor of the document (the same as Kontrahent).
        /// </summary>
        public IKontrahentItem Podmiot
        {
            get { return Kontrahent; }
            set { Kontrahent = value; }
        }

        /// <summary>
        /// The document definition by its Kod (symbol); none takes the first of the register's kind.
        /// </summary>
        public DaneIdKodClass DefinicjaDokumentu { get; set; }
        public string Dokument { get; set; } = string.Empty;
        public string NumerDodatkowy { get; set; } = string.Empty;
        public DateTime DataWplywu { get; set; }
        public DateTime DataEwidencji { get; set; }
        public List<PlatnoscItem> Platnosci { get; set; } = new List<PlatnoscItem>();
        public DateTime DataZaewidencjonowania { get; set; }
        /// <summary>
        /// The document this one corrects, or null.
        /// </summary>
        public RejestrVatEnovaItem KorektaDo { get; set; }
        public DaneClass RodzajPodmiotu { get; set; }
        public DaneClass StatusPodmiotu { get; set; }
        public bool PodlegaVAT { get; set; }
        public DaneIdKodClass DefinicjaPowstaniaObowiazku { get; set; }
        /// <summary>
        /// The gross value typed on the form.
        /// </summary>
        public decimal Wartosc { get; set; }

        /// <summary>
        /// Adds a line with the amounts as given, at the enova VAT rate of the id.
        /// </summary>
        public void AddPozycja(EnovaClass enova, decimal netto, decimal vat, decimal brutto, object idStawkaVat)
        {
            var pozycja = new PozycjaVatEnova(enova.NazwyStawekVat);
            pozycja.Init(netto, vat, brutto, idStawkaVat);
            Pozycje.Add(pozycja);
        }
    }
}
