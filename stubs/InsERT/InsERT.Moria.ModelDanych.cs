// Stand-in for the InsERT nexo SDK's data model (InsERT.Moria.ModelDanych): the entities the
// connector reads and fills, with the members it uses. Entities a business object saves say which
// of their required values are missing.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.EwidencjaVAT;
using InsERT.Moria.ModelDanych.Encje;
using InsERT.Moria.Wydruki.Enums;

namespace InsERT.Moria.ModelDanych
{
    public class Sygnatura { public string PelnaSygnatura { get; set; } }
    public class DaneOsoby { public string Imie { get; set; } public string Nazwisko { get; set; } public string PESEL { get; set; } }
    public class DaneFirmy { public string Nazwa { get; set; } public string REGON { get; set; } }

    /// <summary>A contractor: a company (Firma set) or a person (Osoba set).</summary>
    public class Podmiot : Encja
    {
        public int Id { get; set; }
        public Sygnatura Sygnatura { get; } = new Sygnatura();
        public string NazwaSkrocona { get; set; }
        public string NIP { get; set; }
        public DaneOsoby Osoba { get; set; }
        public DaneFirmy Firma { get; set; }
        public AdresPodmiotu AdresPodstawowy { get; set; }
        public List<AdresPodmiotu> Adresy { get; } = new List<AdresPodmiotu>();
        public List<Kontakt> Kontakty { get; } = new List<Kontakt>();
        public bool KorzystajZParametrowAutomatycznejDekretacji { get; set; }
        public ParametrDekretacji ParametrAutomatycznejDekretacji { get; } = new ParametrDekretacji();

        protected override IEnumerable<string> BrakujacePola()
        {
            if (string.IsNullOrEmpty(Sygnatura.PelnaSygnatura)) yield return "Sygnatura";
            if (Firma != null && string.IsNullOrEmpty(Firma.Nazwa)) yield return "Firma.Nazwa";
            if (Osoba != null && string.IsNullOrEmpty(Osoba.Nazwisko)) yield return "Osoba.Nazwisko";
        }
    }

    public class ParametrDekretacji
    {
        public KategoriaKsiegowa DomyslnaKategoriaKsiegowa { get; set; }
        public TransakcjaVAT DomyslnaTransakcjaVAT { get; set; }
        public StawkaRyczaltowa DomyslnaStawkaRyczaltowa { get; set; }
        public byte? DomyslnyRodzajZakupu { get; set; }
        public byte? DomyslnyRodzajOdliczenia { get; set; }
        public byte? DomyslnyCelZakupu { get; set; }
        public string DomyslnyOpis { get; set; }
    }

    public class SzczegolyAdresu { public string Ulica { get; set; } public string NrDomu { get; set; } public string NrLokalu { get; set; } public string KodPocztowy { get; set; } public string Miejscowosc { get; set; } }

    public class AdresPodmiotu
    {
        public TypAdresu Typ { get; set; }
        public SzczegolyAdresu Szczegoly { get; } = new SzczegolyAdresu();
        public Panstwo Panstwo { get; set; }
    }

    public class TypAdresu
    {
        public const string Glowny = "Główny";
        public string Nazwa { get; set; }
    }

    public class RodzajKontaktu
    {
        public const string Email = "E-mail";
        public const string Telefon = "Telefon";
        public string Nazwa { get; set; }
    }

    public class Kontakt { public RodzajKontaktu Rodzaj { get; set; } public string Wartosc { get; set; } public bool Podstawowy { get; set; } }
    public class Panstwo { public string Nazwa { get; set; } }
    public class StawkaVAT { public Guid Id { get; set; } public string Symbol { get; set; } public decimal Wartosc { get; set; } }
    public class TransakcjaVAT { public int Id { get; set; } public string Symbol { get; set; } public string Nazwa { get; set; } public bool Sprzedaz { get; set; } public int RodzajZakupu { get; set; } }
    public class RejestrVAT { public int Id { get; set; } public string Symbol { get; set; } public string Nazwa { get; set; } public bool Sprzedaz { get; set; } public TransakcjaVAT Transakcja { get; set; } }
    public class KategoriaKsiegowa { public Guid Id { get; set; } public string Nazwa { get; set; } public bool Sprzedaz { get; set; } }
    public class StawkaRyczaltowa { public Guid Id { get; set; } public string Nazwa { get; set; } }
    public class Waluta { public Guid Id { get; set; } public string Symbol { get; set; } }
    public class Rozrachunek { public int Id { get; set; } public Podmiot Podmiot { get; set; } public string NumerDokumentu { get; set; } public DateTime Termin { get; set; } public decimal Kwota { get; set; } public decimal Pozostalo { get; set; } }
    /// <summary>An entry of one of the SDK's fixed dictionaries (purchase kinds, JPK codes, ...), named by Slownik.</summary>
    public class PozycjaSlownika { public int Id { get; set; } public string Slownik { get; set; } public string Kod { get; set; } public string Nazwa { get; set; } }

    /// <summary>A VAT register record.</summary>
    public class ZapisWEwidencjiVAT : Encja
    {
        public int Id { get; set; }
        public TypEwidencjiVAT Typ { get; set; }
        public bool Prosty { get; set; }
        public Podmiot Podmiot { get; set; }
        public string NumerDokumentu { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime? DataDokumentu { get; set; }
        public DateTime? DataSprzedazyOtrzymania { get; set; }
        public DateTime? DataZakonczeniaDostawy { get; set; }
        public bool WplywaNaRozliczenieVAT { get; set; }
        public Rozrachunek Rozrachunek { get; set; }
        public DaneDodatkoweVAT DaneDodatkowe { get; } = new DaneDodatkoweVAT();
        public byte RodzajIdentyfikatoraPodatkowegoPodmiotu { get; set; }
        public bool PelneOdliczenieVATPojazdow { get; set; }
        public byte SposobNaliczaniaKwotyDoOdliczenia { get; set; }
        public bool NieDotyczyPaliwa { get; set; }
        public Waluta Waluta { get; set; }
        public byte? TypDokumentuJPK { get; set; }
        /// <summary>The JPK procedures as a sum of their flag ids.</summary>
        public int ProceduraJPK { get; set; }
        /// <summary>The JPK goods and services groups as a sum of their flag ids.</summary>
        public int GrupaTowarowIUslugJPK { get; set; }
        public OpisKsiegowy OpisKsiegowy { get; } = new OpisKsiegowy();
        public List<PozycjaZapisuWEwidencjiVAT> Pozycje { get; } = new List<PozycjaZapisuWEwidencjiVAT>();

        protected override IEnumerable<string> BrakujacePola()
        {
            if (Podmiot == null) yield return "Podmiot";
            if (string.IsNullOrEmpty(NumerDokumentu)) yield return "NumerDokumentu";
        }

        protected override IEnumerable<string> BledyEncji()
        {
            if (!Pozycje.Any()) yield return "Zapis nie ma pozycji";
        }
    }

    public class DaneDodatkoweVAT
    {
        public bool WchodziDoProporcjiBazowej { get; set; }
        public DateTime? MiesiacNaliczenia { get; set; }
        public string Opis { get; set; }
        public byte? RodzajZakupu { get; set; }
        public byte? RodzajOdliczeniaZakupu { get; set; }
        public byte? CelZakupu { get; set; }
        public RejestrVAT Rejestr { get; set; }
        public TransakcjaVAT Transakcja { get; set; }
        public decimal Kurs { get; set; }
    }

    public class DokumentDoKsiegowania { public byte StatusKsiegowy { get; set; } }

    public class OpisKsiegowy
    {
        public KategoriaKsiegowa KategoriaKsiegowa { get; set; }
        public string Opis { get; set; }
        public TransakcjaVAT TransakcjaVAT { get; set; }
        public StawkaRyczaltowa StawkaRyczaltowa { get; set; }
        public byte? RodzajZakupu { get; set; }
        public byte? TypOdliczenia { get; set; }
        public byte? CelZakupu { get; set; }
        public DokumentDoKsiegowania DokumentDoKsiegowania { get; } = new DokumentDoKsiegowania();
    }

    public class PozycjaZapisuWEwidencjiVAT : Encja
    {
        public StawkaVAT Stawka { get; set; }
        public decimal Netto { get; set; }
        public decimal VAT { get; set; }
        public decimal NettoWWalucie { get; set; }
        public decimal VATWWalucie { get; set; }
        public byte SposobNaliczaniaKwotyDoOdliczenia { get; set; }
        public DaneDodatkoweVAT DaneDodatkowe { get; } = new DaneDodatkoweVAT();
        public OpisKsiegowy OpisKsiegowy { get; } = new OpisKsiegowy();

        protected override IEnumerable<string> BrakujacePola()
        {
            if (Stawka == null) yield return "Stawka";
        }
    }

    public class JednostkaMiary { }
    public class Asortyment { public int Id { get; set; } public string Symbol { get; set; } public string Nazwa { get; set; } public JednostkaMiary JednostkaSprzedazy { get; set; } public StawkaVAT StawkaVAT { get; set; } }
    public class Magazyn { public int Id { get; set; } public string Symbol { get; set; } }
    /// <summary>A document definition: its symbol names the documents it numbers.</summary>
    public class KonfiguracjaDokumentu { public int Id { get; set; } public string Symbol { get; set; } public string Nazwa { get; set; } }
    public class StatusDokumentu
    {
        public const string WydanoWykonano = "Wydano/Wykonano";
        public string Nazwa { get; set; }
    }

    public class TypPlatnosci { public bool Odroczony { get; set; } }
    public class FormaPlatnosci { public string Nazwa { get; set; } public TypPlatnosci TypPlatnosci { get; } = new TypPlatnosci(); }
    public class Platnosc { public FormaPlatnosci FormaPlatnosci { get; set; } public decimal Kwota { get; set; } public DateTime Termin { get; set; } }
    public class CenaPozycji { public decimal NettoPrzedRabatem { get; set; } }

    public class PozycjaDokumentu
    {
        public Asortyment Asortyment { get; set; }
        public decimal Ilosc { get; set; }
        public JednostkaMiary Jednostka { get; set; }
        public CenaPozycji Cena { get; } = new CenaPozycji();
        public decimal Netto { get; set; }
        public decimal Brutto { get; set; }
    }

    /// <summary>A sales document; its sums come from Przelicz of its business object.</summary>
    public class DokumentSprzedazy : Encja
    {
        public int Id { get; set; }
        public KonfiguracjaDokumentu Konfiguracja { get; set; }
        public Magazyn Magazyn { get; set; }
        public Podmiot Podmiot { get; set; }
        public StatusDokumentu StatusDokumentu { get; set; }
        public DateTime TerminRealizacji { get; set; }
        public DateTime DataSprzedazy { get; set; }
        public DateTime DataWprowadzenia { get; set; }
        public decimal KwotaNetto { get; set; }
        public decimal KwotaDoZaplaty { get; set; }
        public Sygnatura NumerWewnetrzny { get; } = new Sygnatura();
        public List<PozycjaDokumentu> Pozycje { get; } = new List<PozycjaDokumentu>();
        public List<Platnosc> Platnosci { get; } = new List<Platnosc>();

        protected override IEnumerable<string> BrakujacePola()
        {
            if (Konfiguracja == null) yield return "Konfiguracja";
            if (Podmiot == null) yield return "Podmiot";
            if (Magazyn == null) yield return "Magazyn";
        }

        protected override IEnumerable<string> BledyEncji()
        {
            if (!Pozycje.Any()) yield return "Dokument nie ma pozycji";
        }
    }

    public class OpisOperacjiGospodarczej : Encja
    {
        public int Id { get; set; }
        public string Tekst { get; set; }
        public string Uwagi { get; set; }

        protected override IEnumerable<string> BrakujacePola()
        {
            if (string.IsNullOrEmpty(Tekst)) yield return "Tekst";
        }
    }

    /// <summary>A file of the attachment library and the objects it is attached to.</summary>
    public class Zalacznik : Encja
    {
        public string Nazwa { get; set; }
        public byte[] Dane { get; set; }
        public List<object> Powiazania { get; } = new List<object>();

        protected override IEnumerable<string> BrakujacePola()
        {
            if (Dane == null) yield return "Dane";
        }
    }

    public class OkresDeklaracji { public DateTime DataPoczatkowa { get; set; } public DateTime DataKoncowa { get; set; } }
    public class Deklaracja { public string Nazwa { get; set; } public OkresDeklaracji Okres { get; } = new OkresDeklaracji(); }
    public class WzorzecWydruku { public TypWzorcaWydruku Typ { get; set; } public string Nazwa { get; set; } }
}
