// Stand-in for the InsERT nexo SDK (InsERT.Moria.Klienci): contractors, address types and contact
// kinds of the company database, and the business object that creates a contractor.
using System.Linq;
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Klienci
{
    public interface IPodmioty
    {
        DaneKolekcji<Podmiot> Dane { get; }
        IPodmiot UtworzOsobe();
        IPodmiot UtworzFirme();
    }

    public interface IPodmiot : IObiektBiznesowy
    {
        Podmiot Dane { get; }
        /// <summary>Gives the contractor the next free symbol.</summary>
        void AutoSymbol();
        AdresPodmiotu DodajAdres(TypAdresu typ);
    }

    public interface ITypyAdresu
    {
        ITypyAdresu DaneDomyslne { get; }
        TypAdresu Glowny { get; }
    }

    public interface IRodzajeKontaktu
    {
        IRodzajeKontaktu DaneDomyslne { get; }
        RodzajKontaktu Email { get; }
        RodzajKontaktu Telefon { get; }
    }

    public class Podmioty : Kolekcja<Podmiot>, IPodmioty
    {
        public Podmioty(BazaNexo baza) : base(baza)
        {
        }

        public IPodmiot UtworzOsobe() => new PodmiotBO(Baza, new Podmiot { Osoba = new DaneOsoby() });

        public IPodmiot UtworzFirme() => new PodmiotBO(Baza, new Podmiot { Firma = new DaneFirmy() });
    }

    public class PodmiotBO : ObiektBiznesowy<Podmiot>, IPodmiot
    {
        public PodmiotBO(BazaNexo baza, Podmiot dane) : base(baza, dane)
        {
        }

        public void AutoSymbol()
        {
            Dane.Sygnatura.PelnaSygnatura = "K" + (Baza.Tabela<Podmiot>().Count() + 1);
        }

        /// <summary>The first address added becomes the primary one.</summary>
        public AdresPodmiotu DodajAdres(TypAdresu typ)
        {
            var adres = new AdresPodmiotu { Typ = typ };
            Dane.Adresy.Add(adres);
            Dane.AdresPodstawowy = Dane.AdresPodstawowy ?? adres;
            return adres;
        }
    }

    public class TypyAdresu : Kolekcja<TypAdresu>, ITypyAdresu
    {
        public TypyAdresu(BazaNexo baza) : base(baza)
        {
        }

        public ITypyAdresu DaneDomyslne => this;
        public TypAdresu Glowny => Dane.Pierwszy(t => t.Nazwa == TypAdresu.Glowny);
    }

    public class RodzajeKontaktu : Kolekcja<RodzajKontaktu>, IRodzajeKontaktu
    {
        public RodzajeKontaktu(BazaNexo baza) : base(baza)
        {
        }

        public IRodzajeKontaktu DaneDomyslne => this;
        public RodzajKontaktu Email => Dane.Pierwszy(r => r.Nazwa == RodzajKontaktu.Email);
        public RodzajKontaktu Telefon => Dane.Pierwszy(r => r.Nazwa == RodzajKontaktu.Telefon);
    }
}
