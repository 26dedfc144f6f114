// Stand-in for the InsERT nexo SDK (InsERT.Moria.Sfera): the session an operator opens on a company
// database; it hands out the database's collections and a connection to the database's SQL.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using InsERT.Moria.API;
using InsERT.Moria.BibliotekaZalacznikow;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.EwidencjaVAT;
using InsERT.Moria.Klienci;
using InsERT.Moria.Ksiegowosc;
using InsERT.Moria.ModelDanych;
using Mono.Data.Sqlite;

namespace InsERT.Moria.Sfera
{
    public class Uchwyt : IDisposable
    {
        private readonly BazaNexo baza;

        private Uchwyt(BazaNexo baza)
        {
            this.baza = baza;
        }

        /// <summary>Opens a session on the company database; throws when it or the operator's password is not there.</summary>
        public static Uchwyt Zaloguj(string serwer, string nazwaBazy, string operatorSymbol, string haslo)
        {
            var baza = BazaNexo.Otworz(serwer, nazwaBazy) ?? throw new Exception($"Brak bazy {nazwaBazy} na serwerze {serwer}");
            if (operatorSymbol == null || !baza.Operatorzy.TryGetValue(operatorSymbol, out var h) || h != haslo)
            {
                throw new Exception("Nieprawidłowy operator lub hasło");
            }

            return new Uchwyt(baza);
        }

        /// <summary>Names of the company databases on the server.</summary>
        public static List<string> PodajBazy(string serwer) => BazaNexo.Bazy(serwer);

        /// <summary>The company the database keeps the books of.</summary>
        public Podmiot DaneFirmy => baza.DaneFirmy;

        public Kolekcja<Asortyment> Asortymenty() => new Kolekcja<Asortyment>(baza);
        public Kolekcja<JednostkaMiary> JednostkiMiar() => new Kolekcja<JednostkaMiary>(baza);
        public IPodmioty Podmioty() => new Podmioty(baza);
        public StatusyDokumentow StatusyDokumentow() => new StatusyDokumentow(baza);
        public Kolekcja<FormaPlatnosci> FormyPlatnosci() => new Kolekcja<FormaPlatnosci>(baza);
        public Kolekcja<KonfiguracjaDokumentu> Konfiguracje() => new Kolekcja<KonfiguracjaDokumentu>(baza);
        public Kolekcja<Magazyn> Magazyny() => new Kolekcja<Magazyn>(baza);
        public DokumentySprzedazy DokumentySprzedazy() => new DokumentySprzedazy(baza);
        public BibliotekaZalacznikow.BibliotekaZalacznikow BibliotekaZalacznikow() => new BibliotekaZalacznikow.BibliotekaZalacznikow(baza);
        public ZapisyWEwidencjiVAT ZapisyWEwidencjiVAT() => new ZapisyWEwidencjiVAT(baza);
        public OpisyOperacjiGospodarczych OpisyOperacjiGospodarczych() => new OpisyOperacjiGospodarczych(baza);
        public ITypyAdresu TypyAdresu() => new TypyAdresu(baza);
        public IRodzajeKontaktu RodzajeKontaktu() => new RodzajeKontaktu(baza);
        public Kolekcja<Panstwo> Panstwa() => new Kolekcja<Panstwo>(baza);
        public Kolekcja<KategoriaKsiegowa> KategorieKsiegowe() => new Kolekcja<KategoriaKsiegowa>(baza);
        public Kolekcja<TransakcjaVAT> TransakcjeVAT() => new Kolekcja<TransakcjaVAT>(baza);
        public Kolekcja<StawkaRyczaltowa> StawkiRyczaltowe() => new Kolekcja<StawkaRyczaltowa>(baza);
        public Kolekcja<RejestrVAT> RejestryVAT() => new Kolekcja<RejestrVAT>(baza);
        public Kolekcja<StawkaVAT> StawkiVat() => new Kolekcja<StawkaVAT>(baza);
        public Kolekcja<Rozrachunek> Rozrachunki() => new Kolekcja<Rozrachunek>(baza);
        public Kolekcja<Deklaracja> Deklaracje() => new Kolekcja<Deklaracja>(baza);
        public Wydruki.Wydruki Wydruki() => new Wydruki.Wydruki(baza);

        /// <summary>The entries of one of the fixed dictionaries, by its name.</summary>
        public List<PozycjaSlownika> Slownik(string nazwa) => baza.Tabela<PozycjaSlownika>().Where(p => p.Slownik == nazwa).ToList();

        /// <summary>The session's object of the given type (the currencies).</summary>
        public T PodajObiektTypu<T>() => new object[] { new Waluty.Waluty(baza) }.OfType<T>().First();

        /// <summary>
        /// A new, closed connection to the company database's SQLite file: the caller's T-SQL stays
        /// as written, its commands drop the "[database].[ModelDanychContainer]." prefix of the
        /// table names, which SQLite cannot parse, before they run.
        /// </summary>
        public DbConnection PodajPolaczenie() => new HostDbConnection(new SqliteConnection("Data Source=" + baza.PlikSql + ";Version=3"), sql => Kontener.Replace(sql, ""));

        private static readonly Regex Kontener = new Regex(@"\[(?:[^\]]|\]\])*\]\.\[ModelDanychContainer\]\.", RegexOptions.IgnoreCase);

        public void Dispose()
        {
        }
    }
}
