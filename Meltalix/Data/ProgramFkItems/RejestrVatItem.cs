/*
 * Concrete VAT register document made of PozycjaRejestruItem lines. It adds payment, category,
 * tax-date, correction and status data to RejestrVatBase. AddPozycja appends lines with given
 * amounts and no recalculation. The Kategoria setter and SetKategoria keep KategoriaOpis in step
 * with the chosen category.
 */
using Meltalix.Data.Events;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.Properties;
using System;
using System.Collections.Generic;
using System.Transactions;
using Common.Enums;

namespace Meltalix.Data.ProgramFkItems
{
    public class RejestrVatItem : RejestrVatBase<PozycjaRejestruItem>
    {

        /// <summary>
        /// Replaces the base lists with fresh empty lists, so each instance starts with none.
        /// </summary>
        public RejestrVatItem()
        {
            this.Pozycje = new List<PozycjaRejestruItem>();
            this.KodyJpkVat = new List<KodJPKVatItem>();
        }

        public String NumerObcy { set; get; } = String.Empty;

        public string Rejestr { set; get; } = String.Empty;

        public string FormaPlatnosci { set; get; } = String.Empty;

        public string KategoriaOpis { set; get; } = String.Empty;

        private Items.KategoriaKodOpisClass? kategoria;

        /// <summary>
        /// KategoriaOpis follows the category's Opis, and becomes "" when the category is null.
        /// </summary>
        public Items.KategoriaKodOpisClass? Kategoria
        {
            get { return kategoria; }
            set
            {
                kategoria = value;
                KategoriaOpis = value != null ? value.Opis : "";
            }
        }

        public DateTime? DataZaplaty { set; get; }

        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool Rozliczono { set; get; } = true;

        private DateTime? termin;

        /// <summary>
        /// With no explicit due date, DataZaplaty is returned instead. Setting null restores that
        /// fallback.
        /// </summary>
        public DateTime? Termin
        {
            get
            {
                if (!termin.HasValue)
                {
                    if (DataZaplaty.HasValue)
                    {
                        return DataZaplaty.Value;
                    }
                }
                return termin;
            }
            set { termin = value; }
        }

        public DateTime? DataObowiazkuPodatkowego { set; get; }

        public DateTime? DataPrawaOdliczenia { set; get; }

        public Boolean JPK { set; get; }

        public Boolean CzyZaplacono { set; get; }

        public Boolean RozliczacWDeklaracjiVat { set; get; }

        public Boolean Wewnetrzny { set; get; }

        public Boolean RozliczacVatUE { set; get; }

        public Boolean MetodaKasowa { set; get; }

        public String NumerRachunkuBankowego { set; get; } = String.Empty;

        /// <summary>
        /// New documents default to the Zapisano status.
        /// </summary>
        public StatusDodaniarejestruVAT StatusDodania { set; get; } = StatusDodaniarejestruVAT.Zapisano;

        public IKontrahentItem? Platnik { set; get; }

        public DateTime? DataKursu { set; get; }

        public Boolean Korekta { set; get; }

        public String KorektaNumer { set; get; } = String.Empty;

        public int? DokumentPowiazanyID { set; get; }

        public int? Export { set; get; }

        public ValueItem? Magazyn { set; get; }

        /// <summary>
        /// The line shares the given rate list, and its rate is resolved from id_stawki boxed as
        /// Int32, so the rate IDs must be Int32 to match. The symbol is set separately from the ID.
        /// Init keeps the amounts as passed and raises no events.
        /// </summary>
        public void AddPozycja(decimal netto, decimal vat, decimal brutto, Int32 id_stawki, StawkiVAT symbol_stawki, List<StawkaVat> stawki_vat)
        {
            PozycjaRejestruItem p = new PozycjaRejestruItem(stawki_vat);
            p.StawkaVatSymbol = symbol_stawki;
            p.Init(netto, vat, brutto, id_stawki);
            this.Pozycje.Add(p);
        }

        /// <summary>
        /// Same effect as the Kategoria setter, but k must not be null because Opis is read from it
        /// directly.
        /// </summary>
        public void SetKategoria(KategoriaKodOpisClass k)
        {
            this.kategoria = k;
            this.KategoriaOpis = k.Opis;
        }
    }
}
