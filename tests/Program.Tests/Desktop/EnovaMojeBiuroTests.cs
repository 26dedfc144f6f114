using System;
using System.Linq;
using Common.Enums;
using Common.MojeBiuro.Creators;
using EnovaApi;
using Fk.Enova;
using Fk.Enova.Classes;
using Fk.Enova.Creators;
using Fk.MojeBiuro;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB.Model;
using MojeBiuroApi;
using Common.FK.Core;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The enova and MojeBiuro connectors, built as the program's factories build them (new
    /// instance, Init, Zaloguj as LoginFkCore.Login does), on their stand-ins.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class EnovaMojeBiuroTests
    {
        readonly ContextApp context = new ContextApp();
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own uniquely
        /// named enova database.
        /// </summary>
        readonly EnovaBaza baza = EnovaBaza.Utworz("Enova_" + Guid.NewGuid().ToString("N"));

        public EnovaMojeBiuroTests()
        {
            // PROGRAM_TYP is static on ContextApp. The collection attribute keeps tests that share
            // it from running in parallel.
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Enova;
            baza.NIP = "5252248481";
            baza.Operatorzy["Administrator"] = "tajne";
            baza.StawkiVat.Add(new EnovaStawkaVat { ID = 1, Kod = "23%", Procent = 23 });
            baza.StawkiVat.Add(new EnovaStawkaVat { ID = 2, Kod = "8%", Procent = 8 });
            // The VatRate test relies on these names. "ZW" matches "zw" whatever the case, "23"
            // matches "23%" by percent, and no rate is 7.
            baza.StawkiVat.Add(new EnovaStawkaVat { ID = 3, Kod = "zw", Procent = 0 });
            // Kasa is the default evidence. "kompensata" below has no evidence, so looking it up
            // gives null.
            var kasa = new EnovaEwidencjaSP { ID = 1, Nazwa = "Kasa", Domyslna = true };
            var bank = new EnovaEwidencjaSP { ID = 2, Nazwa = "Bank" };
            baza.EwidencjeSP.AddRange(new[] { kasa, bank });
            baza.SposobyZaplaty.Add(new EnovaSposobZaplaty { ID = 1, Nazwa = "gotówka", Ewidencja = kasa });
            baza.SposobyZaplaty.Add(new EnovaSposobZaplaty { ID = 2, Nazwa = "przelew", Ewidencja = bank });
            baza.SposobyZaplaty.Add(new EnovaSposobZaplaty { ID = 3, Nazwa = "kompensata" });
            // ZAK is the only purchase definition. Without a chosen definition a sales entry is
            // expected under SPT, and a purchase entry under the sales definition SPR is refused.
            baza.Definicje.Add(new EnovaDefinicja { ID = 1, Symbol = "ZAK", Zakup = true });
            baza.Definicje.Add(new EnovaDefinicja { ID = 2, Symbol = "SPT" });
            baza.Definicje.Add(new EnovaDefinicja { ID = 3, Symbol = "SPR" });
        }

        EnovaClass LogInEnova(string firma = null)
        {
            var program = FkInit.InitFk(ProgramFKTyp.Enova, context);
            Assert.True(program.Zaloguj("", firma ?? baza.Nazwa, "Administrator", "tajne", false, null, out string err), err);
            return (EnovaClass)program;
        }

        RejestrVatEnovaItem Zakup(EnovaClass enova, IKontrahentItem knt)
        {
            var rvat = new RejestrVatEnovaItem
            {
                TypRejestru = TypRejestru.Zakupu,
                NumerDokumentu = "FV 12/2024",
                Podmiot = knt,
                DataWplywu = new DateTime(2024, 3, 4),
                DataEwidencji = new DateTime(2024, 3, 4),
                DataWystawienia = new DateTime(2024, 3, 1)
            };
            // Gives the single line at 23% with gross 123 that the read-back later asserts.
            rvat.AddPozycja(enova, 100, 23, 123, 1);
            return rvat;
        }

        [Fact]
        public void ModuleLogin_SignsInThroughTheDialogAndLogsOut()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Enova;
            // The answer must be queued before LoginFkWithModules shows the login dialog, which
            // then signs in with these credentials.
            LoginDialogs.SignInOnNextDialog(baza.Nazwa, "Administrator", "tajne");

            var result = LoginFkCore.LoginFkWithModules(new LoginParams(context, false));

            Assert.Equal(baza.Nazwa, result.ProgramFK.Firma.NazwaProgramFK);
            Assert.True(result.ProgramFK.ParamsLoaded);
            LoginFkCore.Logout(result.ProgramFK);
        }

        [Fact]
        public void Enova_PostsAContractorAndAPurchaseEntry_ThatALaterLoginReads()
        {
            var enova = LogInEnova();
            var knt = new KontrahentItem { Akronim = "ACME", Nazwa = "Acme sp. z o.o.", NIP = "1234563218", Miejscowosc = "Kraków" };
            var kntCreator = enova.GetPodmiotCreator(context);
            Assert.True(kntCreator.Create(knt), kntCreator.Error);

            var rvat = Zakup(enova, (IKontrahentItem)kntCreator.ReturnObject);
            // The lists are zero-based in the order the constructor added them, so index 1 is
            // "przelew" and "Bank", as asserted at the end.
            rvat.Platnosci.Add(new PlatnoscItem { Rodzaj = PlatnoscRodzaj.Zobowiazania, Kwota = 123, Termin = new DateTime(2024, 3, 15), SposobZaplaty = enova.SposobZaplaty[1], EwidencjaSP = enova.EwidencjeSP[1] });
            var creator = enova.GetRvatCreator(context);
            Assert.True(creator.Create(rvat), creator.Error);
            // The number is definition symbol, sequence and year: the first ZAK entry of 2024.
            Assert.Equal("ZAK/1/2024", ((CreateResultItem)creator.ReturnObject).NrKsiegowy);

            // A fresh connector reads from the database, so these checks show the contractor and
            // the entry were stored, not just held by the first connector.
            var later = LogInEnova();
            Assert.True(later.KontrahentExist("1234563218"));
            Assert.Equal("Kraków", later.GetKontrahentByAkronim("ACME").Miejscowosc);
            Assert.True(later.RejestrExist("FV 12/2024"));
            var read = (RejestrVatEnovaItem)later.GetRVatByID(rvat.ID.ToString());
            Assert.Equal(TypRejestru.Zakupu, read.TypRejestru);
            Assert.Equal("ACME", read.Podmiot.Akronim);
            Assert.Equal(123M, read.RazemBrutto);
            Assert.Equal("23%", read.Pozycje.Single().StawkaVat.Nazwa);
            Assert.Equal(new[] { "przelew", "Bank" }, new[] { read.Platnosci.Single().SposobZaplaty.Nazwa, read.Platnosci.Single().EwidencjaSP.Nazwa });
        }

        [Theory]
        [InlineData(TypRejestru.Zakupu, null, "ZAK/1/2024")]
        [InlineData(TypRejestru.Sprzedaz, null, "SPT/1/2024")]
        [InlineData(TypRejestru.Sprzedaz, "SPR", "SPR/1/2024")]
        [InlineData(TypRejestru.Zakupu, "SPR", null)]
        public void Entry_GoesToTheRegisterOfItsKind_UnderItsDefinition(TypRejestru typ, string definicja, string numer)
        {
            var enova = LogInEnova();
            // The contractor is put straight into the database, so the entry refers to it by NIP
            // alone.
            baza.Dodaj(new EnovaKontrahent { Kod = "ACME", NIP = "1234563218" });
            var rvat = Zakup(enova, new KontrahentEnovaItem { NIP = "1234563218" });
            rvat.TypRejestru = typ;
            rvat.DefinicjaDokumentu = definicja == null ? null : new DaneIdKodClass { Kod = definicja };

            var creator = enova.GetRvatCreator(context);

            // A refused entry returns false, leaves Dokument empty and is counted in neither
            // register for March.
            Assert.Equal(numer != null, creator.Create(rvat));
            Assert.Equal(numer ?? string.Empty, rvat.Dokument);
            int zakupy = enova.GetIloscDokByOkres(TypRejestru.Zakupu, new DateTime(2024, 3, 1), baza.Nazwa);
            int sprzedaz = enova.GetIloscDokByOkres(TypRejestru.Sprzedaz, new DateTime(2024, 3, 1), baza.Nazwa);
            Assert.Equal(numer == null ? (0, 0) : typ == TypRejestru.Zakupu ? (1, 0) : (0, 1), (zakupy, sprzedaz));
        }

        [Fact]
        public void PaymentMethods_PayIntoTheirEvidence_AndTheDefaultOneIsKnown()
        {
            var enova = LogInEnova();

            Assert.Equal(new[] { "gotówka", "przelew", "kompensata" }, enova.FormyPlatnosci);
            Assert.Equal("Bank", enova.SearchEwidencjaSPBySposobZapl(2).Nazwa);
            Assert.Equal("Kasa", enova.SearchEwidencjaSPBySposobZapl(1).Nazwa);
            Assert.Null(enova.SearchEwidencjaSPBySposobZapl(3));
            Assert.Equal("Kasa", enova.EwidencjaSPDefault().Nazwa);
        }

        [Theory]
        [InlineData("23", "23%")]
        [InlineData("23%", "23%")]
        [InlineData("ZW", "zw")]
        [InlineData("7", null)]
        public void VatRate_IsFoundByItsNameOrPercent(string nazwa, string expected)
        {
            Assert.Equal(expected, LogInEnova().StawkaVatByName(nazwa)?.Nazwa);
        }

        [Fact]
        public void OnlineInvoice_BecomesASalesEntryWithOneLinePerRate()
        {
            var enova = LogInEnova();
            baza.Dodaj(new EnovaKontrahent { Kod = "ACME", NIP = "1234563218" });
            var f = new FakturyOnline { Numer = "FS 1/2024", DataWystawienia = new DateTime(2024, 3, 2), DataSprzedazy = new DateTime(2024, 3, 1) };
            f.PozycjeVatOnline.Add(new PozycjeVatOnline { StawkaVat = StawkaVatSymbol.p23, WartoscNetto = 100, WartoscVat = 23, WartoscBrutto = 123 });
            f.PozycjeVatOnline.Add(new PozycjeVatOnline { StawkaVat = StawkaVatSymbol.p8, WartoscNetto = 10, WartoscVat = 0.8M, WartoscBrutto = 10.8M });
            // The two 23% lines merge into one: net 100 + 50 = 150. With the 8% line's 10, the
            // invoice's net total is 160, the figure FakturaSprzExist is asked about.
            f.PozycjeVatOnline.Add(new PozycjeVatOnline { StawkaVat = StawkaVatSymbol.p23, WartoscNetto = 50, WartoscVat = 11.5M, WartoscBrutto = 61.5M });

            // RejestrId 3 is the SPR definition's ID, which gives the number SPR/1/2024.
            var rvat = (RejestrVatEnovaItem)enova.FakturyOnlineToRvatItem(f, new KontrahentItem { NIP = "1234563218" }, new ImportParams { RejestrId = 3 });
            var creator = enova.GetRvatCreator(context);
            Assert.True(creator.Create(rvat), creator.Error);

            Assert.Equal("SPR/1/2024", rvat.Dokument);
            Assert.Equal(new[] { 150M, 10M }, rvat.Pozycje.Select(p => p.Netto));
            Assert.True(enova.FakturaSprzExist(new DateTime(2024, 3, 2), "1234563218", 160));
        }

        [Fact]
        public void Declarations_OfTheMonth_AreReadFromTheCompanysDatabase()
        {
            var klient = EnovaBaza.Utworz("Klient_" + Guid.NewGuid().ToString("N"));
            klient.Operatorzy["Administrator"] = "tajne";
            // Only the March VAT-7 and CIT-8B are expected back; PIT-4R and the February VAT-7 are
            // not. The first is due on the 25th of the following month (2024-04-25).
            klient.Deklaracje.Add(new EnovaDeklaracja { Symbol = "VAT-7", Okres = new DateTime(2024, 3, 1) });
            klient.Deklaracje.Add(new EnovaDeklaracja { Symbol = "CIT-8B", Okres = new DateTime(2024, 3, 1) });
            klient.Deklaracje.Add(new EnovaDeklaracja { Symbol = "PIT-4R", Okres = new DateTime(2024, 3, 1) });
            klient.Deklaracje.Add(new EnovaDeklaracja { Symbol = "VAT-7", Okres = new DateTime(2024, 2, 1) });
            var loader = new EnovaDeklLoader();
            // The loader works through the office's signed-in connector. The client's company
            // database is picked by OptimaLogin, which here is the client database's name.
            loader.Init(LogInEnova(), context);

            var podatki = loader.LoadPodatnikData(new DaneDeklaracji { Firma = new Kontrahenci { OptimaLogin = klient.Nazwa } }, new DateTime(2024, 3, 1));

            Assert.Equal(new[] { "VAT7", "CIT8B" }, podatki.Select(p => p.Deklaracja.Typ.ToString()));
            Assert.Equal(new DateTime(2024, 4, 25), podatki[0].Termin);
        }

        [Fact]
        public void FailedLogin_KeepsTheSignedInCompany_AndTellsWhy()
        {
            var enova = LogInEnova();

            // Neither a switch to an unknown company nor a wrong password may replace the company
            // that is already signed in.
            Assert.False(enova.ZmienFirme(new ZmienFirmeParam("Brak")));
            Assert.False(enova.Zaloguj("", baza.Nazwa, "Administrator", "zle", false, null, out string err));

            Assert.Equal("Nieprawidłowy operator lub hasło", err);
            Assert.Equal(err, enova.Error.Message);
            Assert.Equal(baza.Nazwa, enova.Firma.NazwaProgramFK);
        }

        [Fact]
        public void MojeBiuro_PostsAContractor_ThatALaterLoginReads()
        {
            var login = "biuro_" + Guid.NewGuid().ToString("N");
            // A unique login keeps accounts from colliding between runs. The account has only
            // "Firma1", so the switch to "Firma2" at the end must fail.
            MojeBiuroKonto.Zaloz(login, "tajne").Firmy.Add(new MojeBiuroFirma { Nazwa = "Firma1", NIP = "5252248481" });
            IProgramFKClass LogIn()
            {
                var program = FkInit.InitFk(ProgramFKTyp.MojeBiuro, context);
                Assert.True(program.Zaloguj("", "Firma1", login, "tajne", false, null, out string err), err);
                return program;
            }

            var creator = LogIn().GetPodmiotCreator(context);
            Assert.True(creator.Create(new KontrahentItem { Akronim = "ACME", NIP = "1234563218" }), creator.Error);

            var later = LogIn();
            Assert.True(later.KontrahentExistByNip("1234563218").Exist);
            // The first contractor created in a new account gets ID 1.
            Assert.Equal(1, later.GetKontrahentItemByAkronim("ACME").ID);
            Assert.False(later.ZmienFirme(new ZmienFirmeParam("Firma2")));
        }
    }
}
