using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Common.Enums;
using Common.FK.Core;
using Fk.InsertNexo.ApiItems;
using Fk.InsertNexoV2;
using Fk.InsertNexoV2.Creators;
using Fk.InsertNexoV2.Deklaracje;
using Fk.InsertNexoV2.Dialogs;
using Meltalix.App;
using Meltalix.Business;
using Meltalix.Data.DeklItems;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB;
using Meltalix.DB.Model;
using Newtonsoft.Json;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The nexo connector (V2) as FkInit makes it, against the nexo API stand-in it starts from
    /// nexo/NexoApi.exe and signed in to its company Firma1.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public partial class NexoV2Tests : IClassFixture<NexoV2Tests.Server>
    {
        /// <summary>
        /// The program's context with its main window, the
        /// connector after Init and sign-in; Dispose stops the stand-in.
        /// </summary>
        public class Server : IDisposable
        {
            public ContextApp Context { get; }
            public InsertNexoV2Class Nexo { get; } = new InsertNexoV2Class();

            public Server()
            {
                Context = FakeProgramFk.NewContext();
                Context.MainAppForm = new MainAppForm(Context);
                ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.INSERT_NEXO_CONNECTION_STRING, "{\"Server\":\"localhost\",\"DbName\":\"Nexo_Firma1\",\"WinAuth\":true}", Context.DbSession);
                // Init starts the service process (ApiProcess) that every test of the class uses,
                // and SignIn then opens the session.
                Nexo.Init(Context);
                SignIn();
            }

            /// <summary>
            /// The service holds one session: a test that logs out signs the fixture in again.
            /// </summary>
            public void SignIn()
            {
                // UruchomSfere must run before Zaloguj.
                Nexo.UruchomSfere("Firma1", default(NexoProducts));
                Assert.True(Nexo.Zaloguj("", "Firma1", "Szef", "robocze", false, null, out string err), err);
            }

            public void Dispose()
            {
                Nexo.Dispose();
            }
        }

        readonly Server server;
        readonly InsertNexoV2Class nexo;

        public NexoV2Tests(Server server)
        {
            this.server = server;
            nexo = server.Nexo;
        }

        [Fact]
        public void Init_StartsTheServiceAndSignInLoadsItsData()
        {
            Assert.False(server.Context.ApiProcess.HasExited);
            Assert.Equal(new[] { "Firma1", "Firma2" }, nexo.FirmyAll);
            Assert.True(nexo.ParamsLoaded);
            Assert.Equal("5260250274", nexo.Firma.NIP);
            Assert.Equal(5L, nexo.StawkaVatBySymbol(StawkaVatSymbol.ZW).ID);
            Assert.Equal("ZAK", nexo.RejestryVatZakupu.Single().Kod);
            Assert.Contains(nexo.KontrahenciList, k => k.Akronim == "DOSTAWCA");
            Assert.Equal(new[] { "Gotówka", "Przelew" }, nexo.FormyPlatnosci);
        }

        [Fact]
        public void WrongPassword_FailsTheSignInWithTheServiceMessage()
        {
            var other = new InsertNexoV2Class();
            other.Init(server.Context);

            Assert.False(other.Zaloguj("", "Firma1", "Szef", "zle", false, null, out string err));
            // The service's message text is checked verbatim.
            Assert.Equal("Nieprawidłowy użytkownik lub hasło", err);
        }

        [Fact]
        public void PurchaseEntry_IsPostedAndReadBack()
        {
            var entry = new RejestrVatInsertNexoItem
            {
                TypRejestru = TypRejestru.Zakupu, NumerDokumentu = "FZ 12/2024", DataWystawienia = new DateTime(2024, 5, 6),
                Kontrahent = (KontrahentItem)nexo.GetKontrahentItemByAkronim("DOSTAWCA"), Rejestr = nexo.RejestryVatZakupu[0]
            };
            var line = new PozycjaVatInsertNexo(nexo, TypRejestru.Zakupu, nexo.NazwyStawekVat);
            // The line is net 100, VAT 23, gross 123 at the 23% rate. The service reads that
            // rate's ID back as 1.
            line.Init(100, 23, 123, nexo.StawkaVatBySymbol(StawkaVatSymbol.p23).ID);
            entry.Pozycje.Add(line);

            var creator = new RejestrVatInsertNexoCretor(nexo, server.Context);
            Assert.True(creator.Create(entry), creator.Error);

            var read = (RejestrVatInsertNexoItem)nexo.GetRVatByID(entry.ID.ToString());
            Assert.Equal("FZ 12/2024", read.NumerDokumentu);
            Assert.Equal("ZAK", read.Rejestr.Kod);
            Assert.Equal("1132853869", read.Kontrahent.NIP);
            Assert.Equal(1, Convert.ToInt32(read.Pozycje.Single().IDStawkaVat));
            Assert.False(read.Pozycje[0].Policz);
            // The class shares one service, so this count of 1 holds only while no other test
            // posts a purchase dated May 2024.
            Assert.Equal(1, nexo.GetIloscDokByOkres(TypRejestru.Zakupu, new DateTime(2024, 5, 1), "Firma1"));
            Assert.True(nexo.DocumentExist("FZ 12/2024", "1132853869"));
            // An unknown ID reads back as null, not as an exception.
            Assert.Null(nexo.GetRVatByID("999"));
        }

        [Fact]
        public void NewContractor_IsPostedAndFoundByNip()
        {
            var creator = new PodmiotInsertNexoCreator(nexo, server.Context);

            Assert.True(creator.Create(new KontrahentItem { NIP = "7792433421", Akronim = "NOWY" }), creator.Error);

            var id = ((KontrahentInsertNexoItem)creator.ReturnObject).ID;
            var exist = nexo.KontrahentExistByNip("7792433421");
            Assert.True(exist.Exist);
            Assert.Equal(id, Convert.ToInt32(exist.ItemId));
            Assert.False(nexo.KontrahentExistByNip("0000000000").Exist);
            Assert.True(nexo.KontrahentKodExist("NOWY"));
            Assert.Equal(id, nexo.GetKontrahentItemByAkronim("NOWY").ID);
        }

        /// <summary>
        /// The lines are 100 and 50 PLN at 23% and 10 PLN at 8%. Their currency nets are 20, 5 and
        /// 2 at rate 4.3, with VAT a quarter of the currency net. The two 23% lines sum to 150 PLN
        /// or 25 in currency.
        /// </summary>
        static FakturyOnline Faktura(string waluta)
        {
            // KodyGTU is pipe-separated. GTU_99 is not a known code and is dropped, as the JPK
            // assertion below shows.
            var f = new FakturyOnline { Numer = "FV/1/2024", Waluta = waluta, WalutaKurs = 4.3M, DataSprzedazy = new DateTime(2024, 3, 1), DataWystawienia = new DateTime(2024, 3, 2), KodyGTU = "GTU_01|GTU_99", ProceduryVat = "TP" };
            void Line(StawkaVatSymbol s, decimal netto, decimal vat, decimal nettoW) => f.PozycjeVatOnline.Add(new PozycjeVatOnline
            {
                StawkaVat = s, WartoscNetto = netto, WartoscVat = vat, WartoscBrutto = netto + vat,
                WartoscNettoWaluta = nettoW, WartoscVatWaluta = nettoW / 4, WartoscBruttoWaluta = nettoW + nettoW / 4
            });
            Line(StawkaVatSymbol.p23, 100, 23, 20);
            Line(StawkaVatSymbol.p23, 50, 11.5M, 5);
            Line(StawkaVatSymbol.p8, 10, 0.8M, 2);
            return f;
        }

        [Fact]
        public void OnlineInvoice_IsPostedAsOneRegisterLinePerVatRateWithItsKnownJpkCodes()
        {
            var entry = (RejestrVatInsertNexoItem)nexo.FakturyOnlineToRvatItem(Faktura("PLN"), new KontrahentItem { ID = 5, NIP = "1234563218" }, new ImportParams { RejestrId = 4, Opis = "Import" });
            // The two 23% lines become one register line of 100 + 50 = 150, and the 8% line stays
            // at 10.
            Assert.Equal(new[] { 150M, 10M }, entry.Pozycje.Select(p => p.NettoRazem).ToArray());

            var creator = new RejestrVatInsertNexoCretor(nexo, server.Context);
            Assert.True(creator.Create(entry), creator.Error);

            var read = (RejestrVatInsertNexoItem)nexo.GetRVatByID(entry.ID.ToString());
            // RejestrId 4 selects the register SPR.
            Assert.Equal("SPR", read.Rejestr.Kod);
            Assert.Equal(new[] { 1, 2 }, read.Pozycje.Select(p => Convert.ToInt32(p.IDStawkaVat)).ToArray());
            Assert.Equal(new[] { "GTU_01", "TP" }, read.KodyJpkVat.Select(k => k.Kod).ToArray());
        }

        /// <summary>
        /// PLN and an empty currency take the PLN amounts (150). EUR and USD take the currency
        /// amounts (20 + 5 = 25). Only EUR is recorded as the entry's currency with rate 4.3; USD
        /// is left with no currency and rate 0.
        /// </summary>
        [Theory]
        [InlineData("PLN", 150, null)]
        [InlineData("", 150, null)]
        [InlineData("EUR", 25, "EUR")]
        [InlineData("USD", 25, null)]
        public void OnlineInvoice_TakesAmountsInItsCurrency(string waluta, decimal netto23, string walutaWpisu)
        {
            var entry = (RejestrVatInsertNexoItem)nexo.FakturyOnlineToRvatItem(Faktura(waluta), new KontrahentItem(), new ImportParams());

            Assert.Equal(netto23, entry.Pozycje[0].NettoRazem);
            Assert.Equal(walutaWpisu, entry.Waluta?.Value);
            Assert.Equal(walutaWpisu == null ? 0 : 4.3M, entry.KursWaluty);
        }

        [Theory]
        [InlineData(true, StatusDodaniarejestruVAT.Dodano, "FS 1/2024", 3)]
        [InlineData(false, StatusDodaniarejestruVAT.BladDodania, "", 4)]
        public void SalesInvoice_RecordsWhetherItWasAdded(bool zNabywca, StatusDodaniarejestruVAT expected, string numer, int dzien)
        {
            // Without a buyer the invoice is not added and gets no number. The two rows use
            // different days so that day 3's invoice cannot satisfy the existence check on day 4.
            var invoice = new RejestrVatItem { DataWystawienia = new DateTime(2024, 6, dzien), Kontrahent = zNabywca ? new KontrahentItem { NIP = "9512345678" } : null };
            invoice.AddPozycja(80, 18.4M, 98.4M, 1, StawkiVAT.Vat_23, nexo.NazwyStawekVat);

            new FakturaNexoCreator(nexo, server.Context).Create(invoice);

            Assert.Equal(expected, invoice.StatusDodania);
            Assert.Equal(numer, invoice.NumerDokumentu);
            // The search is by date, buyer NIP and net amount 80.
            Assert.Equal(zNabywca, nexo.FakturaSprzExist(new DateTime(2024, 6, dzien), "9512345678", 80M));
        }

        [Fact]
        public void Settlements_OfAContractorComeOrderedByStatus()
        {
            var rows = nexo.GetRozrachunki(new KontrahentItem { ID = 1 });

            Assert.Equal(new[] { "FZ 9/2024", "FZ 7/2024" }, rows.Select(r => r.NumerFaktury).ToArray());
        }

        [Fact]
        public void Declarations_OfTheCompanyAndPeriodAreLoadedAfterSignIn()
        {
            var loader = new InsertNexoDeklLoader();
            loader.Init(nexo, server.Context);
            LoginDialogs.SignInOnNextDialog("Firma1", "Szef", "robocze");

            var podatki = loader.LoadPodatnikData(new DaneDeklaracji { Firma = new Kontrahenci { OptimaLogin = "Firma1" } }, new DateTime(2024, 3, 1));

            Assert.Equal(new[] { typeof(Vat7Deklaracja), typeof(Pit5Deklaracja) }, podatki.Select(p => p.Deklaracja.GetType()).ToArray());
            // For March the Vat7 is due on 25 April and the Pit5 on 20 April.
            Assert.Equal(new DateTime?[] { new DateTime(2024, 4, 25), new DateTime(2024, 4, 20) }, podatki.Select(p => p.Termin).ToArray());
            Assert.All(podatki, p => Assert.Equal("202403", p.Okres));
        }

        [Fact]
        public void ModuleLogin_SignsInThroughTheDialogAndHandsBackTheSessionOptions()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo2;
            // Checking the first item of the dialog's list is what makes TrybPoprawiania true
            // below.
            LoginDialogs.SignInOnNextDialog("Firma1", "Szef", "robocze", d => LoginDialogs.All<CheckedListBox>(d).Single().SetItemChecked(0, true));

            var result = LoginFkCore.LoginFkWithModules(new LoginParams(server.Context, false));

            Assert.True(result.ProgramFK.ParamsLoaded);
            Assert.Equal("Firma1", result.ProgramFK.Firma.NazwaProgramFK);
            Assert.True(result.TrybPoprawiania);
            Assert.False(result.RozliczenieKB);
            // The working period is the first day of the current month.
            Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), result.OkresRoboczy);
            LoginFkCore.Logout(result.ProgramFK);
            server.SignIn();
        }

        [Theory]
        [InlineData("{\"typ\":0}", typeof(Vat7Deklaracja))]
        [InlineData("{\"typ\":3}", typeof(CitDeklaracja))]
        [InlineData("{\"typ\":4}", typeof(Pit5Deklaracja))]
        [InlineData("{\"typ\":9}", null)]
        [InlineData("{}", null)]
        public void Declaration_IsReadAsTheClassOfItsType(string json, Type expected)
        {
            var podatek = JsonConvert.DeserializeObject<Podatek>("{\"Deklaracja\":" + json + "}", new JsonSerializerSettings { Converters = { new DeklaracjaItemConverter() } });

            // A typ of 9, or no typ at all, gives no declaration rather than an exception.
            Assert.Equal(expected, podatek.Deklaracja?.GetType());
        }
    }
}
