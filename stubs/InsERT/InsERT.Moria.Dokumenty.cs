// Stand-in for the InsERT nexo SDK (InsERT.Moria.Dokumenty.Logistyka): sales documents and their
// statuses in the company database, and the business object that creates a document: its lines,
// its sums (Przelicz) and its payments; saving gives it its number.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.API;
using InsERT.Moria.Dokumenty.Logistyka.Internal;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Dokumenty.Logistyka
{
    public class DokumentySprzedazy : Kolekcja<DokumentSprzedazy>
    {
        public DokumentySprzedazy(BazaNexo baza) : base(baza)
        {
        }

        public DokumentSprzedazyBO Utworz(KonfiguracjaDokumentu konfiguracja) => new DokumentSprzedazyBO(Baza, new DokumentSprzedazy { Konfiguracja = konfiguracja });
    }

    public class DokumentSprzedazyBO : ObiektBiznesowy<DokumentSprzedazy>
    {
        public DokumentSprzedazyBO(BazaNexo baza, DokumentSprzedazy dane) : base(baza, dane)
        {
            Pozycje = new PozycjeDokumentu(dane);
            Platnosci = new PlatnosciDokumentu(dane);
        }

        public PozycjeDokumentu Pozycje { get; }
        public PlatnosciDokumentu Platnosci { get; }

        /// <summary>Line values (net price times quantity, gross at the product's VAT rate) and the document's sums.</summary>
        public void Przelicz()
        {
            foreach (var p in Dane.Pozycje)
            {
                p.Netto = Math.Round(p.Cena.NettoPrzedRabatem * p.Ilosc, 2);
                p.Brutto = p.Netto + Math.Round(p.Netto * (p.Asortyment.StawkaVAT?.Wartosc ?? 0) / 100, 2);
            }

            Dane.KwotaNetto = Dane.Pozycje.Sum(p => p.Netto);
            Dane.KwotaDoZaplaty = Dane.Pozycje.Sum(p => p.Brutto);
        }

        /// <summary>A valid document gets the next number of its definition and year, e.g. "FS 3/2024".</summary>
        public override bool Zapisz()
        {
            if (InvalidData.Any())
            {
                return false;
            }

            var numer = Baza.Tabela<DokumentSprzedazy>().Count(d => d.Konfiguracja == Dane.Konfiguracja && d.DataSprzedazy.Year == Dane.DataSprzedazy.Year) + 1;
            Dane.NumerWewnetrzny.PelnaSygnatura = $"{Dane.Konfiguracja.Symbol} {numer}/{Dane.DataSprzedazy.Year}";
            return base.Zapisz();
        }
    }

    public class StatusyDokumentow : Kolekcja<StatusDokumentu>
    {
        public StatusyDokumentow(BazaNexo baza) : base(baza)
        {
        }

        public StatusyDokumentow DaneDomyslne => this;
        public StatusDokumentu Sprzedaz_WydanoWykonano => Dane.Pierwszy(s => s.Nazwa == StatusDokumentu.WydanoWykonano);
    }
}

namespace InsERT.Moria.Dokumenty.Logistyka.Internal
{
    public class PozycjeDokumentu
    {
        private readonly DokumentSprzedazy dokument;

        public PozycjeDokumentu(DokumentSprzedazy dokument)
        {
            this.dokument = dokument;
        }

        public PozycjaDokumentu Dodaj(Asortyment asortyment, decimal ilosc, JednostkaMiary jednostka)
        {
            var pozycja = new PozycjaDokumentu { Asortyment = asortyment, Ilosc = ilosc, Jednostka = jednostka };
            dokument.Pozycje.Add(pozycja);
            return pozycja;
        }
    }

    public class PlatnosciDokumentu
    {
        private readonly DokumentSprzedazy dokument;

        public PlatnosciDokumentu(DokumentSprzedazy dokument)
        {
            this.dokument = dokument;
        }

        /// <summary>A payment of the given amount due later; its due date is set on the payment given back.</summary>
        public IEnumerable<Platnosc> DodajPlatnoscOdroczona(FormaPlatnosci forma, decimal kwota) => new[] { Dodaj(forma, kwota) };

        /// <summary>A payment of the whole amount due.</summary>
        public Platnosc DodajPlatnoscNatychmiastowa(FormaPlatnosci forma) => Dodaj(forma, dokument.KwotaDoZaplaty);

        private Platnosc Dodaj(FormaPlatnosci forma, decimal kwota)
        {
            var platnosc = new Platnosc { FormaPlatnosci = forma, Kwota = kwota };
            dokument.Platnosci.Add(platnosc);
            return platnosc;
        }
    }
}
