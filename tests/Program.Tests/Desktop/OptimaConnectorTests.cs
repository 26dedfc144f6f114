using System;
using System.IO;
using System.Linq;
using CDNBase;
using CDNDeklaracje;
using CDNHeal;
using CDNHeal2;
using CDNKONFIGLib;
using CDNPrac;
using CDNTwrb1;
using System.Collections.Generic;
using Common.Core.Interfaces;
using Common.Core.Items;
using Common.Enums;
using Common.FK.Core;
using Common.FK.Core.WydrukParams;
using Fk.Core.Interfaces;
using Fk.Optima;
using Fk.Optima.Creators;
using Fk.Optima.Deklaracje;
using Meltalix.App;
using Meltalix.Business;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB;
using Meltalix.DB.Model;
using Faktobot.Logic;
using Faktobot.Logic.Items;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The connector for the accounting host (Fk.Optima) on the host's stand-in, built as the FK core's
    /// factories build it for ProgramFKTyp.Optima. Each test works in a company of its own.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class OptimaConnectorTests
    {
        /// <summary>
        /// A fresh company and operator name for each test instance keep the tests apart in the
        /// host's shared store.
        /// </summary>
        readonly string firma = "Firma " + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string op = "OP" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly ContextApp context = new ContextApp();

        /// <summary>
        /// The host's data of the company, as the host's own users keep it.
        /// </summary>
        public OptimaConnectorTests()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Optima;
            // The operator's password is set in the store before the first Login uses it.
            HostStore.Operator(op).Haslo = "tajne";
            var login = Login(firma);
            var konfig = (IKonfiguracja)login.CreateObject("CDNKonfig.Konfiguracja");
            // Each register list is one config string split on ';' with spaces trimmed, so "ZAKUP;
            // ZAKUP-WNT" gives ZAKUP and ZAKUP-WNT.
            konfig.Value[OptimaClass.KonfigRejestryZakup] = "ZAKUP; ZAKUP-WNT";
            konfig.Value[OptimaClass.KonfigRejestrySprzedaz] = "SPRZEDAŻ";
            Zapisz(login, s =>
            {
                Dodaj<Kontrahent>(s, "CDN.Kontrahenci", k => { k.Akronim = "ACME"; k.Nazwa1 = "Acme sp. z o.o."; k.Nip = "123-456-32-18"; });
                // Typ 1 categories are read back as purchase ones and Typ 2 as sale ones.
                // KolumnaKPIR and Odliczenia are the defaults that entry rows take.
                Dodaj<Kategoria>(s, "CDN.Kategorie", k => { k.Kod = "TOWARY"; k.Opis = "Zakup towarów"; k.Typ = 1; k.KolumnaKPIR = 10; k.RodzajZakupu = 1; });
                Dodaj<Kategoria>(s, "CDN.Kategorie", k => { k.Kod = "PALIWO"; k.Opis = "Paliwo"; k.Typ = 1; k.KolumnaKPIR = 13; k.Odliczenia = 2; });
                Dodaj<Kategoria>(s, "CDN.Kategorie", k => { k.Kod = "USŁUGI"; k.Opis = "Sprzedaż usług"; k.Typ = 2; k.KolumnaKPIR = 7; });
                // ZW and NP are both 0% and differ only by name. There is no 5% rate, so p5 finds
                // nothing.
                foreach (var (nazwa, stawka) in new[] { ("23%", 23M), ("8%", 8M), ("0%", 0M), ("ZW", 0M), ("NP", 0M) })
                    Dodaj<CfgStawka>(s, "CDN.CfgStawki", c => { c.Nazwa = nazwa; c.Stawka = stawka; });
                Dodaj<Waluta>(s, "CDN.Waluty", w => w.Symbol = "PLN");
                // EUR has rates on 1 and 4 March only. A day in between takes the earlier rate.
                Dodaj<Waluta>(s, "CDN.Waluty", w => { w.Symbol = "EUR"; w.Kursy[new DateTime(2024, 3, 1)] = 4.31M; w.Kursy[new DateTime(2024, 3, 4)] = 4.29M; });
                Dodaj<FormaPlatnosci>(s, "CDN.FormyPlatnosci", f => f.Nazwa = "przelew");
                Dodaj<DefAtrybut>(s, "CDN.DefAtrybuty", a => { a.Kod = "JPK_MPP"; a.Typ = 2; });
                // KSIEG at 23% is the item that the printed invoice and the Faktobot price list
                // use.
                Dodaj<Towar>(s, "CDN.Towary", t => { t.Kod = "KSIEG"; t.Nazwa = "Ksiegowosc"; t.Stawka = 23; });
            });
        }

        ILogin Login(string nazwa)
        {
            var app = new ApplicationClass();
            app.LockApp(1);
            return app.Login(op, "tajne", nazwa);
        }

        static void Zapisz(ILogin login, Action<AdoSession> dodaj)
        {
            // Objects that dodaj adds are written only by the Save that follows it.
            var s = (AdoSession)login.CreateSession();
            dodaj(s);
            s.Save();
        }

        static T Dodaj<T>(AdoSession s, string progId, Action<T> ustaw)
        {
            var o = (T)((IAdoCollection)s.CreateObject(progId, null)).AddNew(null);
            ustaw(o);
            return o;
        }

        /// <summary>
        /// Each call signs in with a new connector. Tests use a second call to read data back
        /// through it.
        /// </summary>
        OptimaClass Zaloguj() => (OptimaClass)LoginFkCore.Login(ProgramFKTyp.Optima, context, op, "tajne", firma);

        [Fact]
        public void ModuleLogin_SignsInThroughTheDialogAndLogsOut()
        {
            LoginDialogs.SignInOnNextDialog(firma, op, "tajne");

            var result = LoginFkCore.LoginFkWithModules(new LoginParams(context, false));

            Assert.Equal(firma, result.ProgramFK.Firma.NazwaProgramFK);
            Assert.True(result.ProgramFK.ParamsLoaded);
            LoginFkCore.Logout(result.ProgramFK);
        }

        [Fact]
        public void LogIn_LoadsTheCompanysListsFromTheHost()
        {
            var optima = Zaloguj();

            Assert.Equal(ProgramFKTyp.Optima, optima.TypProgramu);
            Assert.Equal(firma, optima.Firma.NazwaProgramFK);
            Assert.True(optima.ParamsLoaded);
            Assert.Equal("ACME", optima.KontrahenciList.Single().Akronim);
            Assert.Equal(new[] { "ZAKUP", "ZAKUP-WNT" }, optima.RejestryZakup);
            Assert.Equal(new[] { "SPRZEDAŻ" }, optima.RejestrySprzedazy);
            Assert.Equal(new[] { "TOWARY", "PALIWO" }, optima.KategorieListZakup.Select(k => k.Kod));
            Assert.Equal(new[] { "USŁUGI" }, optima.KategorieListSprzedaz.Select(k => k.Kod));
            Assert.Equal(5, optima.NazwyStawekVat.Count);
            Assert.Equal("PLN", optima.WalutaDomyslna.Value);
            Assert.Equal(new[] { "przelew" }, optima.FormyPlatnosci);
            Assert.Equal("JPK_MPP", optima.AtrybutyJpkVAT.Single().Kod);
            Assert.Contains(firma, optima.FirmyAll);
        }

        [Fact]
        public void WrongPassword_IsRefusedByTheHost()
        {
            var optima = new OptimaClass();
            optima.Init(context);

            Assert.False(optima.Zaloguj("", firma, op, "zle", false, null, out string info));
            Assert.Contains("hasło", info);
        }

        [Fact]
        public void PurchaseEntry_AndNewContractor_AreReadBack()
        {
            var optima = Zaloguj();
            var podmiot = optima.GetPodmiotCreator(context);
            Assert.True(podmiot.Create(new KontrahentItem { Akronim = "NOWY", Nazwa = "Nowy sklep", NIP = "5261040828", Miejscowosc = "Kraków" }), podmiot.Error);
            var nowy = (IKontrahentItem)podmiot.ReturnObject;

            var entry = new RejestrVatItem
            {
                TypRejestru = TypRejestru.Zakupu, Rejestr = "ZAKUP", NumerDokumentu = "FZ 7/2024", Kontrahent = nowy,
                DataWystawienia = new DateTime(2024, 3, 5), Kategoria = optima.KategorieListZakup[0], FormaPlatnosci = "przelew",
                KodyJpkVat = { optima.GetKodJpkPanelOnline("MPP") }
            };
            entry.AddPozycja(100, 23, 123, (int)optima.StawkaVatBySymbol(StawkaVatSymbol.p23).ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            // The 8% line is passed the 23% StawkiVAT value but reads back as 8%, so the rate
            // comes from the ID.
            entry.AddPozycja(50, 4, 54, (int)optima.StawkaVatBySymbol(StawkaVatSymbol.p8).ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            // The category code is matched without regard to case.
            entry.Pozycje[1].KategoriaKod = "paliwo";
            var creator = optima.GetRvatCreator(context);
            Assert.True(creator.Create(entry), creator.Error);

            var read = (RejestrVatItem)Zaloguj().GetRVatByID(creator.IdFk);
            Assert.Equal(StatusDodaniarejestruVAT.Dodano, entry.StatusDodania);
            Assert.Equal(("FZ 7/2024", "NOWY", "Kraków"), (read.NumerDokumentu, read.Kontrahent.Akronim, ((KontrahentItem)read.Kontrahent).Miejscowosc));
            // Net is 100 + 50 = 150, VAT is 23 + 4 = 27 and gross is 177.
            Assert.Equal((150M, 27M, 177M), (read.RazemNetto, read.RazemVat, read.RazemBrutto));
            Assert.Equal(new[] { "23%", "8%" }, read.Pozycje.Select(p => p.StawkaVat.Nazwa));
            Assert.Equal(new[] { "MPP" }, read.KodyJpkVat.Select(k => k.Kod));
            Assert.True(optima.DocumetnExist("FZ 7/2024", "5261040828", false));
            // The dashed and the bare NIP match the same contractor.
            Assert.True(optima.KontrahentExistByNip("526-104-08-28").Exist);
            Assert.Equal(nowy.ID, optima.GetKontrahentItemByAkronim("NOWY").ID);

            var skan = Path.GetTempFileName();
            File.WriteAllBytes(skan, new byte[] { 1, 2, 3 });
            var obd = optima.GetOBDCreator(context);
            Assert.True(obd.Create(new OBDItem { FilePath = skan, KontrahentId = nowy.ID.ToString(), Tytul = "FZ 7/2024", RvatId = creator.IdFk }), obd.Error);
            // Single holds because the company is new in every test.
            var plik = Zaloguj().Obiekty<CDNOBD.DokumentOBD>("CDN.DokumentyOBD").Single();
            Assert.Equal((entry.ID, "NOWY"), (plik.VaNID, plik.Podmiot.Akronim));
            Assert.Equal(new byte[] { 1, 2, 3 }, plik.Plik);
        }

        [Fact]
        public void EntryRows_TakeTheirCategorysDefaults_UnlessTheLineSetsThem()
        {
            var optima = Zaloguj();
            var entry = new RejestrVatItem { TypRejestru = TypRejestru.Zakupu, Kontrahent = optima.KontrahenciList[0], Kategoria = optima.KategorieListZakup[0] };
            entry.AddPozycja(10, 2.3M, 12.3M, (int)optima.StawkaVatBySymbol(StawkaVatSymbol.p23).ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            entry.AddPozycja(10, 2.3M, 12.3M, (int)optima.StawkaVatBySymbol(StawkaVatSymbol.p23).ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            entry.AddPozycja(10, 2.3M, 12.3M, (int)optima.StawkaVatBySymbol(StawkaVatSymbol.p23).ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            entry.Pozycje[1].KategoriaKod = "PALIWO";
            entry.Pozycje[2].KategoriaKod = "PALIWO";
            entry.Pozycje[2].KolumnaKPiR = 12;
            var creator = new RejestrVatCretor(optima, context);
            Assert.True(creator.Create(entry), creator.Error);

            var rows = ((RejestrVatItem)optima.GetRVatByID(creator.IdFk)).Pozycje;
            Assert.Equal(new[] { "TOWARY", "PALIWO", "PALIWO" }, rows.Select(p => p.KategoriaKod));
            // Row 0 has no code and takes the entry's TOWARY, with column 10 and deductions 0.
            // Rows 1 and 2 take PALIWO's 13 and 2, but row 2 keeps its own column 12.
            Assert.Equal(new int?[] { 10, 13, 12 }, rows.Select(p => p.KolumnaKPiR));
            Assert.Equal(new int?[] { 0, 2, 2 }, rows.Select(p => p.Odliczenia));
        }

        [Theory]
        [InlineData("NIEMA", null, "Brak kategorii NIEMA")]
        [InlineData(null, 999, "CDN.CfgStawki")]
        public void EntryWithAnUnknownCategoryOrRate_IsNotPosted(string kategoria, int? stawka, string blad)
        {
            var optima = Zaloguj();
            var entry = new RejestrVatItem { Kontrahent = optima.KontrahenciList[0] };
            // Rate ID 999 is not among the host's rates.
            entry.AddPozycja(10, 0, 10, stawka ?? (int)optima.NazwyStawekVat[0].ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            // For the rate case the code is left empty, so only the rate can fail.
            entry.Pozycje[0].KategoriaKod = kategoria ?? string.Empty;
            var creator = new RejestrVatCretor(optima, context);

            Assert.False(creator.Create(entry));
            Assert.Equal(StatusDodaniarejestruVAT.BladDodania, entry.StatusDodania);
            Assert.Contains(blad, creator.Error);
            Assert.Null(optima.GetRVatByID("1"));
        }

        [Theory]
        [InlineData(StawkaVatSymbol.p23, "23%")]
        [InlineData(StawkaVatSymbol.p0, "0%")]
        [InlineData(StawkaVatSymbol.ZW, "ZW")]
        [InlineData(StawkaVatSymbol.W, "NP")]
        [InlineData(StawkaVatSymbol.p5, null)]
        public void RateOfASymbol_IsFoundAmongTheHostsRates(StawkaVatSymbol symbol, string nazwa)
        {
            Assert.Equal(nazwa, Zaloguj().StawkaVatBySymbol(symbol)?.Nazwa);
        }

        [Fact]
        public void Lookups_FindCategoriesCodesAndTheDaysRate()
        {
            var optima = Zaloguj();
            var eur = optima.GetWalutaClassByID((int)optima.Waluty.Single(w => w.Value == "EUR").Id);

            // The category lookup trims the code and ignores case.
            Assert.Equal("Paliwo", optima.GetKategoria(" paliwo ").Opis);
            Assert.Null(optima.GetKategoria("BRAK"));
            Assert.Equal(13, optima.GetItemDaneClass(optima.KolumnyKPRZakup, 13).Wartosc);
            // A column missing from the purchase KPiR columns gives int.MinValue. Column 7 belongs
            // only to the sale category.
            Assert.Equal(int.MinValue, optima.GetItemDaneClass(optima.KolumnyKPRZakup, 7).Wartosc);
            Assert.Equal("GTU_12", optima.GetKodJpkPanelOnline("gtu_12").Kod);
            Assert.Null(optima.GetKodJpkPanelOnline("GTU_99"));
            // The rate of the day is the latest one on or before that date, with the time ignored.
            // 3 March at 15:00 gives 1 March's 4.31, and a date before the first rate gives 0.
            Assert.Equal(4.31M, optima.PobierzKursDnia(eur, new DateTime(2024, 3, 3, 15, 0, 0)));
            Assert.Equal(4.29M, optima.PobierzKursDnia(eur, new DateTime(2024, 3, 4)));
            Assert.Equal(0M, optima.PobierzKursDnia(eur, new DateTime(2024, 2, 29)));
        }

        [Fact]
        public void OnlineInvoice_IsPostedAsOneRowPerRate_InItsCurrency()
        {
            var optima = Zaloguj();
            var f = new FakturyOnline { Numer = "FV/1/2024", Waluta = "EUR", DataWystawienia = new DateTime(2024, 3, 2), DataSprzedazy = new DateTime(2024, 3, 1), KodyGTU = "GTU_01|GTU_99", ProceduryVat = "TP" };
            // Each line's PLN net is four times its currency net n.
            foreach (var (s, n) in new[] { (StawkaVatSymbol.p23, 20M), (StawkaVatSymbol.p23, 5M), (StawkaVatSymbol.ZW, 2M) })
                f.PozycjeVatOnline.Add(new PozycjeVatOnline { StawkaVat = s, WartoscNetto = n * 4, WartoscVat = 0, WartoscBrutto = n * 4, WartoscNettoWaluta = n, WartoscVatWaluta = 0, WartoscBruttoWaluta = n });
            var entry = (RejestrVatItem)optima.FakturyOnlineToRvatItem(f, optima.KontrahenciList[0], new ImportParams { Opis = "Import" });
            var creator = new RejestrVatCretor(optima, context);
            Assert.True(creator.Create(entry), creator.Error);

            var read = (RejestrVatItem)optima.GetRVatByID(creator.IdFk);
            Assert.Equal(("SPRZEDAŻ", TypRejestru.Sprzedaz, "EUR"), (read.Rejestr, read.TypRejestru, read.Waluta.Value));
            // The lines in EUR are 20 + 5 = 25 at 23% and 2 at ZW. The entry is posted as a sale
            // into SPRZEDAŻ.
            Assert.Equal(new[] { 25M, 2M }, read.Pozycje.Select(p => p.Netto));
            Assert.Equal(new[] { "23%", "ZW" }, read.Pozycje.Select(p => p.StawkaVat.Nazwa));
            Assert.Equal(new[] { "GTU_01", "TP" }, read.KodyJpkVat.Select(k => k.Kod));
        }

        [Fact]
        public void SalesInvoice_IsPrintedToPdf_AsWydrukMainPrintsIt()
        {
            var optima = Zaloguj();
            var invoice = new RejestrVatItem { Kontrahent = optima.KontrahenciList[0], DataWystawienia = new DateTime(2024, 4, 1), FormaPlatnosci = "przelew" };
            invoice.Pozycje.Add(new PozycjaRejestruItem { Netto = 300, Ilosc = 2, NazwaTowaruUslugi = "KSIEG" });
            var creator = optima.InitFakturyCreator(context);
            Assert.True(creator.Create(invoice), creator.Error);
            // Net is 2 × 300 = 600, searched by ACME's NIP without dashes.
            Assert.True(optima.FakturaSprzExist(new DateTime(2024, 4, 1), "1234563218", 600));

            // The last argument is the report ID.
            var plik = new WydrukMain(optima).Drukuj(new WydrukFakturaParam { IdDokumentu = invoice.ID.ToString(), NrFaktury = invoice.NumerDokumentu }, "1");

            Assert.Equal(Path.Combine(MobConstants.PROGRAM_DATA_DIR, "TMP", $"FA_{invoice.ID}_2024.pdf"), plik);
            // Code page 1252 maps each byte to one character, so the PDF's text strings can be
            // searched.
            var pdf = System.Text.Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(plik));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains($"(Faktura FA/{invoice.ID}/2024)", pdf);
            // Parentheses inside a PDF string are escaped with a backslash. Gross is 600 × 1.23 =
            // 738.
            Assert.Contains("(1. Ksiegowosc 2 x 300.00 = 600.00 \\(23%\\))", pdf);
            Assert.Contains("(Razem brutto: 738.00)", pdf);
            Assert.Throws<Exception>(() => new WydrukMain(optima).Drukuj(new WydrukFakturaParam { IdDokumentu = "999", NrFaktury = "brak" }, "1"));
        }

        [Fact]
        public void HrStats_Declarations_AndBankEvents_AreReadBack()
        {
            var klient = "Klient " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Zapisz(Login(klient), s =>
            {
                void Osoba(int typ, decimal etat, DateTime od, DateTime? doDnia) =>
                    Dodaj<Pracownik>(s, "CDN.Pracownicy", p => { p.Typ = typ; p.Historie.Add(new Historia { DataOd = od, DataDo = doDnia, Etat = etat }); });
                // Each person has a type and one employment period.
                Osoba(1, 1, new DateTime(2020, 1, 1), null);
                Osoba(1, 0, new DateTime(2024, 3, 31), null);
                Osoba(1, 1, new DateTime(2020, 1, 1), new DateTime(2024, 2, 29));
                Osoba(2, 0, new DateTime(2020, 1, 1), null);
                Osoba(3, 0, new DateTime(2024, 3, 10), new DateTime(2024, 3, 20));
                Dodaj<Deklaracja2>(s, "CDNDeklaracje.Deklaracje", d => { d.TypDeklar = TypDeklarEnum.TypDeklar_JPKV7; d.Rok = 2024; d.Miesiac = 3; });
                Dodaj<Deklaracja2>(s, "CDNDeklaracje.Deklaracje", d => { d.TypDeklar = TypDeklarEnum.TypDeklar_CIT8; d.Rok = 2024; d.Miesiac = 2; });
            });
            var optima = Zaloguj();

            var stats = StatsMain.InitStats(optima);
            // The company name is matched without regard to case. On 15 March only the first typ 1
            // person counts: the second starts on 31 March and the third ended on 29 February. The
            // typ 2 and typ 3 persons give the other two counts.
            var kadry = stats.GetKadryStat(optima.GetDatabaseName(klient.ToUpper()), new DateTime(2024, 3, 15));
            Assert.Equal((1, 1, 1), (kadry.IloscPracownikow, kadry.IloscUmow, kadry.Wlasciciele));
            Assert.Equal(2, stats.GetKadryStat(klient, new DateTime(2024, 3, 1), true).IloscPracownikow);
            // An unknown company name gives an empty string, not null.
            Assert.Equal(string.Empty, optima.GetDatabaseName("nie ma"));

            var loader = (OptimaDeklLoader)optima.GetDeklaracjeLoader(context);
            // Only March's JPK_V7 belongs to the period; the February CIT-8 is left out, which
            // Single checks.
            var podatek = loader.LoadPodatnikData(new DaneDeklaracji { Firma = new Kontrahenci { OptimaLogin = klient } }, new DateTime(2024, 3, 1)).Single();
            Assert.IsType<Vat7Deklaracja>(podatek.Deklaracja);
            Assert.Equal(("202403", new DateTime(2024, 4, 25)), (podatek.Okres, podatek.Termin));

            var knt = optima.KontrahenciList[0];
            var termin = DateTime.Today.AddDays(-10);
            foreach (var (nr, zaplacono) in new[] { ("FS 1", false), ("FS 2", true) })
            {
                var entry = new RejestrVatItem { ID = 5, NumerDokumentu = nr, Kontrahent = knt, DataWystawienia = termin.AddDays(-14), Termin = termin, CzyZaplacono = zaplacono };
                entry.AddPozycja(100, 23, 123, (int)optima.NazwyStawekVat[0].ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
                var creator = optima.GetZdarzeniaKBCreator(context);
                Assert.True(creator.Create(entry), creator.Error);
            }

            var plan = optima.GetPreliminarzByPodmiot(termin.AddDays(-30), DateTime.Today, knt.ID.ToString());
            // FS 1 is unpaid: 123 is left, it is 10 days late and has no payment date. FS 2 is
            // paid: nothing is left, it is 0 days late and it was paid on its issue date (termin −
            // 14).
            Assert.Equal(new[] { ("FS 1", 123M, 10, (DateTime?)null), ("FS 2", 0M, 0, termin.AddDays(-14)) },
                plan.Select(p => (p.NumerFaktury, p.KwotaPozostalo, p.PoTerminie, p.DataZaplaty)));
            var zalegle = optima.GetPreliminarzPrzeterminowaneByPodmiot(firma, DateTime.Today.AddDays(5), knt.ID.ToString()).Single().Rozliczenia.Single();
            // At today + 5 the unpaid FS 1 is 10 + 5 = 15 days late.
            Assert.Equal((123M, 15), (zalegle.Kwota, zalegle.DniZwloki));
            // Only the unpaid invoice is left in the plan.
            Assert.Equal(new[] { "FS 1" }, optima.LoadPrzeliminarzData(new LoadPreliminarzParams { DokumentTyp = DokumentTyp.Faktura }).Select(p => p.NumerFaktury));
            Assert.Empty(optima.LoadPrzeliminarzData(new LoadPreliminarzParams { DokumentTyp = DokumentTyp.NotaObciazeniowa }));
        }

        /// <summary>
        /// The month's invoices of the office's clients into the host. Client A has 3 purchase
        /// documents (tier from 3: 280.00; limit 1: 2 x 3.00 more) and a receivable 1230.00 overdue
        /// 30 days (11.25%: 11.37); client B has no monthly fee. Run again, A's invoice exists and
        /// is skipped.
        /// </summary>
        [Fact]
        public void Faktobot_InvoicesTheMonth_AndSkipsAnExistingInvoice()
        {
            var klient = "Klient " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Zapisz(Login(klient), s =>
            {
                // These are three purchase documents dated February 2024.
                for (int i = 0; i < 3; i++)
                    Dodaj<CDNRVAT.VAT>(s, "CDN.RejestryVat", v => { v.Typ = 1; v.DataZap = new DateTime(2024, 2, 10); });
            });
            var db = FakeProgramFk.NewContext();
            var optima = (OptimaClass)LoginFkCore.Login(ProgramFKTyp.Optima, db, op, "tajne", firma);
            var acme = optima.KontrahenciList[0];
            var naleznosc = new RejestrVatItem { NumerDokumentu = "FS 9", Kontrahent = acme, DataWystawienia = new DateTime(2024, 1, 10), Termin = new DateTime(2024, 1, 31) };
            naleznosc.AddPozycja(1000, 230, 1230, (int)optima.NazwyStawekVat[0].ID, StawkiVAT.Vat_23, optima.NazwyStawekVat);
            Assert.True(optima.GetZdarzeniaKBCreator(db).Create(naleznosc));
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.FaktobotCennik, "{\"Podstawowa\":{\"Select\":true,\"KodTowarUsluga\":\"KSIEG\"},\"FakturyPonadLimit\":{\"KodTowarUsluga\":\"KSIEG\"},\"Odsetki\":{\"Select\":true,\"KodTowarUsluga\":\"KSIEG\",\"TypOdsetek\":0}}", db.DbSession);
            using (var tx = db.DbSession.BeginTransaction())
            {
                var a = new Kontrahenci { OptimaLogin = klient, NIP = "1234563218", WystawiajFakturyAuto = true, FaktobotKntAkronim = "ACME" };
                // A tier's Kwota is in hundredths: 28000 gives 280.00 for 3 or more documents, in
                // place of Kwota 300. Over the limit of 1, each further document adds 3.
                var oplata = new PlatnosciKnt { Kontrahent = a, PlatnoscKntTyp = PlatnoscKntTyp.PodatekMies, DataOd = new DateTime(2024, 1, 1), DataDo = new DateTime(2024, 12, 31), Kwota = 300, LimitFaktur = 1, KwotaFvatPonadLimit = 3 };
                oplata.Zakresy.Add(new PlatnosciKntZakres { Platnosc = oplata, ZakresOd = 0, ZakresDo = 2, Kwota = 25000 });
                oplata.Zakresy.Add(new PlatnosciKntZakres { Platnosc = oplata, ZakresOd = 3, Kwota = 28000 });
                a.PlatnosciKnt.Add(oplata);
                db.DbSession.Save(a);
                // B has no PlatnosciKnt, so it gets no invoice and an error message instead.
                db.DbSession.Save(new Kontrahenci { OptimaLogin = "B", WystawiajFakturyAuto = true, FaktobotKntAkronim = "ACME" });
                tx.Commit();
            }
            var komunikaty = new List<string>();
            // Reporting synchronously puts every message in the list before the call returns,
            // unlike Progress<T>, which posts its callbacks.
            var progress = new SyncProgress(p => komunikaty.Add(p.Message));
            var worker = new FaktobotAutoWorker(db);
            var param = new FaktobotAutoWorkerParams { Program = optima, OkresFvat = new DateTime(2024, 3, 1), DataWystawienia = new DateTime(2024, 3, 31), TerminPlatnosci = new DateTime(2024, 4, 14), FormaPlatnosci = "przelew" };

            worker.GenerateInvoices(progress, param, new LoggerDialog());
            var faktura = worker.InvoicesList.Single();
            Assert.Equal(new[] { (280M, 1M), (3M, 2M), (11.37M, 1M) }, faktura.Pozycje.Select(p => (p.Netto, p.Ilosc)));
            Assert.Contains("Błąd: Brak płatności miesięcznej dla klienta B", komunikaty);
            worker.AddToFK(progress, worker.InvoicesList, new LoggerDialog());
            Assert.Equal(StatusDodaniarejestruVAT.Dodano, faktura.StatusDodania);

            worker.GenerateInvoices(progress, param, new LoggerDialog());
            Assert.Empty(worker.InvoicesList);
            Assert.Contains(komunikaty, k => k.StartsWith("Faktura wystawiona dla klienta: " + klient));
        }

        class SyncProgress : IProgress<ProgressItem>
        {
            readonly Action<ProgressItem> report;
            public SyncProgress(Action<ProgressItem> report) => this.report = report;
            public void Report(ProgressItem value) => report(value);
        }

        class LoggerDialog : ILoggerDialog
        {
            public void SetMaxValue(int max) { }
            public void EndTask() { }
        }

        [Fact]
        public void InterestNote_IsPrintedByTheProgramsOwnReport_AsWydrukMainPrintsIt()
        {
            OP_KASBOLib.NotaOdsetkowa saved = null;
            Zapisz(Login(firma), s => saved = Dodaj<OP_KASBOLib.NotaOdsetkowa>(s, "CDN.NotyOdsetkowe", n =>
            {
                n.NumerPelny = "NO/1/2024"; n.DataDok = new DateTime(2024, 5, 10); n.Podmiot = (Kontrahent)s.CreateObject("CDN.Kontrahenci", "KNT_KNTID=1");
                var e = (OP_KASBOLib.NotaOdsetkowaElement)((IAdoCollection)n.Elementy).AddNew(null);
                (e.NumerDokumentu, e.Kwota, e.Termin, e.DataZaplaty, e.DniZwloki, e.Odsetki) = ("FS 1", 1230, new DateTime(2024, 3, 1), new DateTime(2024, 4, 30), 60, 22.75M);
            }));
            IProgramFKClass optima = Zaloguj();

            // Report "1" prints the note, while report "2" does not exist, as the assertion below
            // shows.
            var plik = new WydrukMain(optima).Drukuj(new WydrukNotaParam { IdDokumentu = saved.ID.ToString() }, "1");

            var nota = optima.GetNotaOdsetkowa(saved.ID.ToString());
            // The slashes of the note's number become underscores in the file name.
            Assert.Equal(Path.Combine(MobConstants.PROGRAM_DATA_DIR, "TMP", "Nota odsetkowa NO_1_2024.pdf"), plik);
            // Razem equals the single element's interest of 22.75.
            Assert.Equal(("Acme sp. z o.o.", 22.75M, (DateTime?)new DateTime(2024, 4, 30)), (nota.PodmiotNazwa, nota.Razem, nota.Pozycje.Single().DataZaplaty));
            var pdf = System.Text.Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(plik));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(Nota odsetkowa NO/1/2024)", pdf);
            Assert.Equal("Brak wydruku z ID 2", Assert.Throws<Exception>(() => new WydrukMain(optima).Drukuj(new WydrukNotaParam { IdDokumentu = saved.ID.ToString() }, "2")).Message);
            Assert.Equal("Brak noty z ID 999", Assert.Throws<Exception>(() => new WydrukMain(optima).Drukuj(new WydrukNotaParam { IdDokumentu = "999" }, "1")).Message);
        }
    }
}
