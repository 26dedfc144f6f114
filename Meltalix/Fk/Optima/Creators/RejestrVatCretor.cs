using CDNBase;
using CDNHeal;
using CDNHeal2;
using CDNRVAT;
using Common.Enums;
using Fk.Core.Creators;
using Fk.Core.Interfaces;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Collections.Generic;

namespace Fk.Optima.Creators
{
    /// <summary>
    /// Posts a VAT register entry (RejestrVatItem) into the host: the entry with its contractor,
    /// category, payment, currency and JPK codes, and one VAT row a line.
    /// </summary>
    public class RejestrVatCretor : RejestrFkCretorCore<OptimaClass, RejestrVatItem>, ICreatorItem
    {
        public RejestrVatCretor(IProgramFKClass program, IContextApp context) : base(program, context)
        {
        }

        /// <summary>
        /// Marks the entry with the JPK_V7 codes given.
        /// </summary>
        public static void AddKodyJpkVAT(VAT rvat, List<KodJPKVatItem> kody)
        {
            foreach (var kod in kody ?? new List<KodJPKVatItem>())
                ((DokKodyJPKV7)((IAdoCollection)rvat.KodyJPKV7).AddNew(null)).Kod = kod.Kod;
        }

        /// <summary>
        /// On success the item gets the entry's id and the status Dodano; a failure leaves
        /// BladDodania with the reason in Error.
        /// </summary>
        public override bool Create(IAddedObject add_object)
        {
            var obj = (RejestrVatItem)add_object;
            try
            {
                var sesja = ProgramFK.CreateAdoSession();
                var rvat = (VAT)((IAdoCollection)sesja.CreateObject("CDN.RejestryVat", null)).AddNew(null);
                rvat.Typ = obj.TypRejestru == TypRejestru.Zakupu ? 1 : 2;
                rvat.Rejestr = obj.Rejestr;
                rvat.Dokument = obj.NumerDokumentu;
                rvat.Podmiot = ProgramFK.GetKontrahentById<Kontrahent>(obj.Kontrahent.ID) ?? throw new Exception($"Brak kontrahenta {obj.Kontrahent.Akronim} w programie");
                rvat.DataWys = obj.DataWystawienia ?? obj.DataDokumentu ?? DateTime.Today;
                rvat.DataZap = obj.DataDokumentu ?? rvat.DataWys;
                rvat.DataOpe = obj.DataOperacji ?? rvat.DataWys;
                rvat.Termin = obj.Termin ?? rvat.DataWys;
                if (obj.Kategoria != null)
                {
                    rvat.Kategoria = ProgramFK.GetKategoriaByID(obj.Kategoria.ID);
                    rvat.KategoriaOpis = obj.KategoriaOpis;
                }
                rvat.FormaPlatnosci = ProgramFK.GetFormaPlatnosci(obj.FormaPlatnosci);
                if (obj.Waluta != null)
                {
                    rvat.WalutaDoVAT = ProgramFK.GetWalutaByID(Convert.ToInt32(obj.Waluta.Id));
                    rvat.DataKurDoVAT = obj.DataKursu ?? rvat.DataOpe;
                }
                rvat.CzyZaplacono = Convert.ToInt32(obj.CzyZaplacono);
                rvat.MetodaKasowa = Convert.ToInt32(obj.MetodaKasowa);
                rvat.RozliczacVAT = Convert.ToInt32(obj.RozliczacWDeklaracjiVat);
                rvat.Korekta = Convert.ToInt32(obj.Korekta);
                rvat.KorektaDo = obj.KorektaNumer;
                rvat.Opis = obj.Opis;
                foreach (var poz in obj.Pozycje)
                    DodajElement(sesja, (VATElement)((IAdoCollection)rvat.Elementy).AddNew(null), poz, rvat.Kategoria);
                AddKodyJpkVAT(rvat, obj.KodyJpkVat);
                sesja.Save();

                obj.ID = rvat.ID;
                obj.StatusDodania = StatusDodaniarejestruVAT.Dodano;
                IdFk = rvat.ID.ToString();
                ReturnObject = obj;
                return true;
            }
            catch (Exception ex)
            {
                context?.AddLogEx("RejestrVatCretor=>Create", ex);
                Error = ErrorText(ex);
                obj.StatusDodania = StatusDodaniarejestruVAT.BladDodania;
                return false;
            }
        }

        /// <summary>
        /// A VAT row of the line: its amounts and rate, and its category (the entry's when the line
        /// has none) whose kind of purchase, deduction and book column it takes unless the line sets
        /// them.
        /// </summary>
        private void DodajElement(AdoSession sesja, VATElement element, PozycjaRejestruItem poz, Kategoria kategoriaDok)
        {
            var kat = string.IsNullOrEmpty(poz.KategoriaKod) ? kategoriaDok : ProgramFK.GetKategoria(poz.KategoriaKod) ?? throw new Exception($"Brak kategorii {poz.KategoriaKod} w programie");
            element.Kategoria = kat;
            element.KatOpis = string.IsNullOrEmpty(poz.KategoriaOpis) ? kat?.Opis ?? string.Empty : poz.KategoriaOpis;
            element.Netto = poz.NettoRazem;
            element.VAT = poz.VAT;
            element.StawkaObj = (CfgStawka)sesja.CreateObject("CDN.CfgStawki", "Kon_KonID='" + (poz.StawkaVat?.ID ?? poz.IDStawkaVat) + "'");
            element.RodzajZakupu = poz.Rodzaj ?? kat?.RodzajZakupu ?? 0;
            element.Odliczenia = poz.Odliczenia ?? kat?.Odliczenia ?? 0;
            element.KolumnaKPR = poz.KolumnaKPiR ?? kat?.KolumnaKPIR ?? -1;
        }
    }
}
