/*
 * Generic VAT register document with header data, a contractor, a currency and typed positions
 * whose totals are summed on every read. TPoz must implement IPozycjaRvatItem, which supplies
 * NettoRazem, VAT and Brutto to the totals.
 */
using Meltalix.Data.Events;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.Properties;
using Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Meltalix.Data.ProgramFkItems
{
    public class RejestrVatBase<TPoz>: IRejestrVat, IAddedObject where TPoz : IPozycjaRvatItem
    {
        /// <summary>
        /// -1 marks a document without an assigned ID.
        /// </summary>
        public int ID { set; get; } = -1;

        public Boolean Edit { get; set; }

        public TypRejestru TypRejestru { set; get; } = TypRejestru.Sprzedaz;
        public DateTime? DataOperacji { set; get; }
        public DateTime? DataDokumentu { set; get; }
        public DateTime? DataWystawienia { set; get; }
        public int? OkresVatRokMies { set; get; }

        public string NumerDokumentu { set; get; } = String.Empty;

        public string IdKsiegowe { set; get; } = string.Empty;

        public DefDokumentuFk DefDokumentu { set; get; } = new DefDokumentuFk();

        public List<KodJPKVatItem> KodyJpkVat { set; get; } = new List<KodJPKVatItem>();

        public string Opis { set; get; } = string.Empty;

        public List<TPoz> Pozycje { get; set; } = new List<TPoz>();

        /// <summary>
        /// Sums NettoRazem, which is each position's Netto times its Ilosc. A null Pozycje gives 0.
        /// </summary>
        public decimal RazemNetto
        {
            get { return Pozycje != null ? Pozycje.Sum(a => a.NettoRazem) : 0; }
        }

        public decimal RazemVat
        {
            get { return  Pozycje != null ? Pozycje.Sum(a => a.VAT) : 0; }
        }

        /// <summary>
        /// Sums each position's Brutto as stored. A null Pozycje gives 0.
        /// </summary>
        public decimal RazemBrutto
        {
            get { return Pozycje != null ? Pozycje.Sum(a => a.Brutto) : 0; }
        }

        public IKontrahentItem? Kontrahent { get; set; }

        public ValueItem? Waluta { get; set; }

        /// <summary>
        /// Builds a new list on each access, so adding to the returned list does not change
        /// Pozycje.
        /// </summary>
        List<IPozycjaRvatItem> IRejestrVat.Pozycje => Pozycje.Cast<IPozycjaRvatItem>().ToList();
    }
}
