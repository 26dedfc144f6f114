using System;
using System.Linq;
using Common.Enums;
using Fk.Insert;
using Fk.Insert.Classes;
using Fk.Insert.Creators;
using InsertGT;
using Meltalix.Business;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Common.FK.Core;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The InsERT GT connector on the program's stand-in, built as the FK core's factories build it.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class InsertGtTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GT database through
        /// this name.
        /// </summary>
        readonly string firma = "GT-" + Guid.NewGuid().ToString("N");
        readonly ContextApp context = new ContextApp();
        readonly InsertClass gt;

        public InsertGtTests()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Insert;
            var baza = GtSerwer.Baza(firma);
            baza.Operatorzy["Szef"] = "tajne";
            baza.StawkiVat.Add(new GtStawkaVat { Id = 1, Symbol = "23", Stawka = 23 });
            baza.StawkiVat.Add(new GtStawkaVat { Id = 2, Symbol = "8", Stawka = 8 });
            baza.Ewidencje.Add(new GtEwidencja { Id = 1, Nazwa = "Sprzedaż", Sprzedaz = true });
            baza.Ewidencje.Add(new GtEwidencja { Id = 2, Nazwa = "Zakup" });
            baza.FormyPlatnosci.AddRange(new[] { "Przelew", "Gotówka" });
            // The NIP is stored with dashes. Later lookups pass plain digits, so matching must
            // ignore the dashes.
            baza.Kontrahenci.Add(new GtKontrahent { Id = 1, Symbol = "KLIENT", NIP = "123-456-32-18" });
            gt = LogIn("tajne", out string info);
            // An empty info means the login succeeded.
            Assert.Equal(string.Empty, info);
        }

        /// <summary>
        /// As LoginFkCore.Login(ProgramFKTyp, ...) does: FkInit.InitFk, then Zaloguj.
        /// </summary>
        InsertClass LogIn(string haslo, out string info)
        {
            // Each call builds a new connector. A second login therefore reads from the database
            // rather than from lists already loaded.
            var program = (InsertClass)FkInit.InitFk(ProgramFKTyp.Insert, context);
            program.Zaloguj("", firma, "Szef", haslo, false, null, out info);
            return program;
        }

        PozycjaVat Line(int stawka, decimal netto) => new PozycjaVat(gt.NazwyStawekVat) { StawkaVat = gt.NazwyStawekVat.Single(s => s.Wartosc == stawka), Netto = netto };

        [Fact]
        public void ModuleLogin_SignsInThroughTheDialogAndLogsOut()
        {
            // LoginFkWithModules takes the program type from the static field, not from its
            // parameters.
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Insert;
            LoginDialogs.SignInOnNextDialog(firma, "Szef", "tajne");

            var result = LoginFkCore.LoginFkWithModules(new LoginParams(context, false));

            Assert.Equal(firma, result.ProgramFK.Firma.NazwaProgramFK);
            Assert.True(result.ProgramFK.ParamsLoaded);
            LoginFkCore.Logout(result.ProgramFK);
        }

        [Fact]
        public void PurchaseEntryOfANewContractor_IsPostedAndReadBack()
        {
            var knt = new KontrahentItem { Akronim = "DOSTAWCA", Nazwa = "Dostawca sp. z o.o.", NIP = "9512345678", Ulica = "Polna", NrDomu = "1", NrLokalu = "2" };
            var kntCreator = gt.GetPodmiotCreator(context);
            Assert.True(kntCreator.Create(knt), kntCreator.Error);
            var entry = new RejestrVatInsertItem { EwidencjaID = 2, TypRejestru = TypRejestru.Zakupu, NumerDokumentu = "FZ/7/2024", DataWystawienia = new DateTime(2024, 3, 5), Kontrahent = knt };
            entry.Pozycje.Add(Line(23, 100));
            entry.Pozycje.Add(Line(8, 50));
            var creator = gt.GetRvatCreator(context);
            Assert.True(creator.Create(entry), creator.Error);

            // Reading back through a fresh login shows the contractor and entry were written, not
            // only kept in memory.
            var again = LogIn("tajne", out _);
            // Dashes are added here although the contractor was created as "9512345678", so
            // matching ignores them.
            var exist = again.KontrahentExistByNip("951-234-56-78");
            Assert.True(exist.Exist);
            Assert.Equal(knt.ID, exist.ItemId);
            // Street, house number and flat number are joined as "street house/flat".
            Assert.Equal("Polna 1/2", ((KontrahentItem)again.GetKontrahentItemByAkronim("DOSTAWCA")).Ulica);
            using (var db = again.InitEntities())
            {
                var row = db.vat__EwidVAT.Single(e => e.ev_Id == entry.ID);
                // 100 at 23% gives 23 and 50 at 8% gives 4, so 150 net, 27 VAT and 177 gross.
                Assert.Equal(new[] { 150M, 27M, 177M }, new[] { row.ev_Netto, row.ev_KwotaVAT, row.ev_Brutto });
                Assert.Equal(knt.ID, row.ev_KontrahentId);
            }
            // Any day in March counts the entry dated 5 March. A sales register of the same month
            // has none.
            Assert.Equal(1, again.GetIloscDokByOkres(TypRejestru.Zakupu, new DateTime(2024, 3, 20), firma));
            Assert.Equal(0, again.GetIloscDokByOkres(TypRejestru.Sprzedaz, new DateTime(2024, 3, 20), firma));
        }

        [Fact]
        public void WrongPassword_FailsTheLogin()
        {
            LogIn("zle", out string info);
            Assert.Equal("Nieprawidłowy operator lub hasło", info);
        }

        [Fact]
        public void EntryInARegisterOfTheOtherKind_IsRefused()
        {
            // Register 1 is the sales one, so a purchase entry is refused before anything is
            // written.
            var entry = new RejestrVatInsertItem { EwidencjaID = 1, TypRejestru = TypRejestru.Zakupu, NumerDokumentu = "FZ/8/2024", DataWystawienia = new DateTime(2024, 3, 5), Kontrahent = gt.KontrahenciList[0] };
            var creator = gt.GetRvatCreator(context);

            Assert.False(creator.Create(entry));
            Assert.Equal("Ewidencja 1 nie jest ewidencją zakupu", creator.Error);
            Assert.False(gt.RejestrExist("FZ/8/2024"));
        }

        [Theory]
        [InlineData("gotówka", "Gotówka")]
        [InlineData("", "Przelew")]
        [InlineData("Barter", null)]
        public void SalesInvoice_TakesThePaymentFormOfTheProgram(string forma, string zapisana)
        {
            var fv = new RejestrVatItem { DataOperacji = new DateTime(2024, 4, 30), Kontrahent = gt.KontrahenciList[0], FormaPlatnosci = forma };
            fv.Pozycje.Add(new PozycjaRejestruItem(gt.NazwyStawekVat) { StawkaVat = gt.NazwyStawekVat[0], Netto = 200 });
            var creator = gt.InitFakturyCreator(context);

            Assert.Equal(zapisana != null, creator.Create(fv));
            if (zapisana == null)
            {
                Assert.Equal(StatusDodaniarejestruVAT.BladDodania, fv.StatusDodania);
                return;
            }
            // The first invoice of the year in a fresh database gets number 1.
            Assert.Equal("1/2024", fv.NumerDokumentu);
            using (var db = gt.InitEntities())
                Assert.Equal(zapisana, db.vat__EwidVAT.Single(e => e.ev_Id == fv.ID).ev_FormaPlatnosci);
        }

        [Fact]
        public void IssuedSalesInvoice_IsFoundByDayNipAndNet()
        {
            var fv = new RejestrVatItem { DataOperacji = new DateTime(2024, 4, 30), Kontrahent = gt.KontrahenciList[0] };
            fv.Pozycje.Add(new PozycjaRejestruItem(gt.NazwyStawekVat) { StawkaVat = gt.NazwyStawekVat[0], Netto = 200 });
            Assert.True(new FakturaInsertGtCreator(gt, context).Create(fv));

            // Only the day counts: 15:00 on the invoice's day still matches. The net must match
            // exactly.
            Assert.True(gt.FakturaSprzExist(new DateTime(2024, 4, 30, 15, 0, 0), "1234563218", 200));
            Assert.False(gt.FakturaSprzExist(new DateTime(2024, 4, 30), "1234563218", 201));
            Assert.False(gt.FakturaSprzExist(new DateTime(2024, 4, 29), "1234563218", 200));
            Assert.True(gt.RejestrExist(fv.NumerDokumentu));
        }
    }
}
