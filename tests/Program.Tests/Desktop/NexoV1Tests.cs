using System;
using System.Linq;
using Common.Enums;
using Common.FK.Items;
using Fk.InsertNexo;
using Fk.InsertNexo.ApiItems;
using Fk.InsertNexo.Creators;
using InsERT.Moria.ModelDanych;
using Meltalix.Business;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using Common.FK.Core;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The nexo connector (V1) on the stand-in SDK, created and signed in as the login code does
    /// (new InsertNexoClass, Init, Zaloguj).
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class NexoV1Tests
    {
        readonly string serwer = "nexo-" + Guid.NewGuid().ToString("N");
        readonly BazaNexo baza;
        readonly ContextApp context = FakeProgramFk.NewContext();
        readonly InsertNexoClass nexo = new InsertNexoClass();
        readonly StawkaVAT vat23 = new StawkaVAT { Symbol = "23", Wartosc = 23 }, vat8 = new StawkaVAT { Symbol = "8", Wartosc = 8 };
        readonly Waluta eur = new Waluta { Symbol = "EUR" };
        readonly Podmiot staly = new Podmiot { NIP = "7010001454", NazwaSkrocona = "STALY", Firma = new DaneFirmy { Nazwa = "Stały" } };

        public NexoV1Tests()
        {
            baza = BazaNexo.Utworz(serwer, "Nexo_Biuro");
            baza.Operatorzy["jan"] = "haslo";
            baza.DaneFirmy.NIP = "5260001246";
            foreach (var o in new object[] { staly, vat23, vat8, eur, new Waluta { Symbol = "PLN" }, new RejestrVAT { Symbol = "ZAK", Sprzedaz = false },
                new PozycjaSlownika { Slownik = "ProceduryJpk", Id = 1, Kod = "MPP" }, new PozycjaSlownika { Slownik = "ProceduryJpk", Id = 4, Kod = "TP" }, new PozycjaSlownika { Slownik = "EkspoatacjePojazdu", Id = 0, Nazwa = "Nie dotyczy" },
                new Magazyn { Symbol = "MAG" }, new KonfiguracjaDokumentu { Symbol = "FS" }, new Asortyment { Symbol = "USL", StawkaVAT = vat23 } })
                baza.Dodaj(o);
            // The connection string must point at this test's server before Init, which reads it
            // from the context's database.
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.INSERT_NEXO_CONNECTION_STRING, "{\"Server\":\"" + serwer + "\"}", context.DbSession);
            nexo.Init(context);
        }

        /// <summary>
        /// The error text is passed as the assertion message, so a failed login shows its reason.
        /// </summary>
        void LogIn() => Assert.True(nexo.Zaloguj("", "Biuro", "jan", "haslo", false, null, out string err), err);

        [Fact]
        public void ModuleLogin_SignsInThroughTheDialogAndLogsOut()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo;
            LoginDialogs.SignInOnNextDialog("Biuro", "jan", "haslo");

            var result = LoginFkCore.LoginFkWithModules(new LoginParams(context, false));

            Assert.Equal("Biuro", result.ProgramFK.Firma.NazwaProgramFK);
            Assert.True(result.ProgramFK.ParamsLoaded);
            LoginFkCore.Logout(result.ProgramFK);
        }

        [Fact]
        public void Login_OpensTheCompanyAndLoadsItsLists()
        {
            // The company list is readable after Init, before any login.
            Assert.Equal(new[] { "Biuro" }, nexo.FirmyAll);
            // The wrong password is tried first to show that a failed attempt does not block the
            // correct one.
            Assert.False(nexo.Zaloguj("", "Biuro", "jan", "zle", false, null, out string err));
            Assert.Equal("Nieprawidłowy operator lub hasło", err);

            LogIn();

            Assert.True(nexo.ParamsLoaded);
            Assert.Equal("Biuro", nexo.Firma.NazwaProgramFK);
            Assert.Equal("5260001246", nexo.Firma.NIP);
            Assert.Equal(new[] { "23", "8" }, nexo.NazwyStawekVat.Select(s => s.Nazwa));
            Assert.Equal("ZAK", nexo.RejestryVatZakupu.Single().Kod);
            Assert.Equal("TP", nexo.GetKodJpkPanelOnline("TP").Kod);
        }

        RejestrVatInsertNexoItem Zakup(KontrahentItem kontrahent, params (StawkaVAT stawka, decimal netto, decimal vat)[] linie)
        {
            var r = new RejestrVatInsertNexoItem
            {
                TypRejestru = TypRejestru.Zakupu, NumerDokumentu = "FZ/7/2024", DataWystawienia = new DateTime(2024, 3, 5), Kontrahent = kontrahent,
                EkspoatacjaPojazdu = new DaneClass("", 1), Rejestr = nexo.RejestryVatZakupu.Single()
            };
            foreach (var (stawka, netto, vat) in linie)
            {
                // Each line carries net, VAT, gross and the id of its rate. Gross is always net
                // plus VAT here.
                var p = new PozycjaVatInsertNexo(nexo, TypRejestru.Zakupu, nexo.NazwyStawekVat);
                p.Init(netto, vat, netto + vat, stawka.Id);
                r.Pozycje.Add(p);
            }
            return r;
        }

        [Fact]
        public void NewContractorAndItsPurchaseEntry_AreReadBack()
        {
            LogIn();
            var podmiot = new PodmiotInsertNexoCreator(nexo, context);
            Assert.True(podmiot.Create(new KontrahentItem { TypPodmiotu = TypPodmiotu.Firma, NIP = "1234563218", Akronim = "ACME", NazwaSkrot = "ACME", Nazwa = "Acme sp. z o.o.", Email = "biuro@acme.pl" }), podmiot.Error);
            var kontrahent = (KontrahentItem)podmiot.ReturnObject;

            var exist = nexo.KontrahentExistByNip("1234563218");
            Assert.True(exist.Exist);
            Assert.Equal(kontrahent.ID, exist.ItemId);
            Assert.Equal(kontrahent.ID, nexo.GetKontrahentItemByAkronim("ACME").ID);

            // The two lines at 23% are stored as one: 100 + 50 = 150 net and 23 + 11.5 = 34.5 VAT.
            // The 8% line stays separate.
            var entry = Zakup(kontrahent, (vat23, 100, 23), (vat23, 50, 11.5M), (vat8, 10, 0.8M));
            var creator = new RejestrVatInsertNexoCretor(nexo, context);
            Assert.True(creator.Create(entry), creator.Error);

            var read = (RejestrVatInsertNexoItem)nexo.GetRVatByID(entry.ID.ToString());
            Assert.Equal("FZ/7/2024", read.NumerDokumentu);
            Assert.Equal(TypRejestru.Zakupu, read.TypRejestru);
            Assert.Equal(kontrahent.ID, read.Kontrahent.ID);
            Assert.Equal("ZAK", read.Rejestr.Kod);
            Assert.Equal(new[] { 150M, 10M }, read.Pozycje.Select(p => p.Netto));
            Assert.Equal(new[] { 34.5M, 0.8M }, read.Pozycje.Select(p => p.VAT));
            // The document is found by its number together with the contractor's NIP.
            Assert.True(nexo.DocumentExist("FZ/7/2024", "1234563218"));
        }

        [Fact]
        public void PurchaseScan_IsPostedFromTheDocumentWindow()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo;
            LogIn();
            using (var window = new ScanWindow(context, "Biuro", "5260001246"))
            {
                var df = window.Document(new Faktura
                {
                    NrFaktury = { NrFaktury = "FZ/9/2024" }, Data = { Data = "05-03-2024" }, Kontrahent = { NIP = "7010001454" },
                    PozycjeFvat = { PozycjaNr = new[] { new NrPozycjiClass { StawkaVat = "23", KwotaNetto = 100, KwotaVat = 23 }, new NrPozycjiClass { StawkaVat = "8", KwotaNetto = 10, KwotaVat = 0.8M } } }
                });
                // The window's company and NIP match the company signed in, so the scan is posted
                // into it.
                window.Login(nexo);

                window.Open(df);

                var zapis = baza.Tabela<ZapisWEwidencjiVAT>().Single();
                // After posting, the document holds the id of the new register entry and is marked
                // approved.
                Assert.Equal((DaneFakturyStatus.Zatwierdzono, zapis.Id.ToString()), (df.Status, df.IdDokProgramFK));
                Assert.Equal(new[] { (vat23, 100M, 23M), (vat8, 10M, 0.8M) }, zapis.Pozycje.Select(p => (p.Stawka, p.Netto, p.VAT)));
            }
        }

        [Theory]
        [InlineData(null, 150, 0, 0)]
        [InlineData("PLN", 150, 0, 0)]
        [InlineData("EUR", 0, 150, 4.3)]
        public void RegisterEntry_WritesAmountsToTheFieldsOfItsCurrency(string waluta, decimal netto, decimal nettoWWalucie, decimal kurs)
        {
            LogIn();
            var entry = Zakup(new KontrahentItem { ID = staly.Id }, (vat23, 100, 23), (vat23, 50, 11.5M));
            entry.Waluta = nexo.Waluty.FirstOrDefault(w => w.Value == waluta);
            // The rate is set in every case, but it is stored only for a foreign currency.
            entry.KursWaluty = 4.3M;
            entry.KodyJpkVat.AddRange(nexo.ProceduryJpk);

            Assert.True(new RejestrVatInsertNexoCretor(nexo, context).Create(entry));

            var zapis = baza.Tabela<ZapisWEwidencjiVAT>().Single();
            var linia = zapis.Pozycje.Single(p => p.Stawka == vat23);
            Assert.Equal(netto, linia.Netto);
            Assert.Equal(nettoWWalucie, linia.NettoWWalucie);
            Assert.Equal(kurs, zapis.DaneDodatkowe.Kurs);
            // The JPK procedures MPP (id 1) and TP (id 4) are stored together as 1 + 4 = 5, and
            // they are read back as both codes.
            Assert.Equal(5, zapis.ProceduraJPK);
            Assert.Equal(new[] { "MPP", "TP" }, ((RejestrVatInsertNexoItem)nexo.GetRVatByID(zapis.Id.ToString())).KodyJpkVat.Select(k => k.Kod));
        }

        [Fact]
        public void RegisterEntry_WithoutContractor_FailsWithTheMissingField()
        {
            LogIn();
            var creator = new RejestrVatInsertNexoCretor(nexo, context);

            // Contractor 99 does not exist, so the entry fails on the missing contractor and no
            // row is left behind.
            Assert.False(creator.Create(Zakup(new KontrahentItem { ID = 99 }, (vat23, 100, 23))));
            Assert.Equal("Brak wymaganej wartości na polach: ZapisWEwidencjiVAT.Podmiot", creator.Error);
            Assert.Empty(baza.Tabela<ZapisWEwidencjiVAT>());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SalesInvoice_GetsItsNumberAndOnePaymentOfTheTotalDue(bool odroczona)
        {
            var forma = new FormaPlatnosci { Nazwa = "Forma" };
            forma.TypPlatnosci.Odroczony = odroczona;
            baza.Dodaj(forma);
            LogIn();
            var faktura = new RejestrVatItem
            {
                DefDokumentu = new DefDokumentuFk { Symbol = "FS" }, Magazyn = new ValueItem { Id = 1 }, Kontrahent = new KontrahentItem { ID = staly.Id },
                FormaPlatnosci = "Forma", Termin = new DateTime(2024, 4, 14), DataOperacji = new DateTime(2024, 3, 31)
            };
            // 2 × 50 gives 100 net. The product USL has the 23% rate, so the total due is 123.
            faktura.Pozycje.Add(new PozycjaRejestruItem { NazwaTowaruUslugi = "USL", Ilosc = 2, Netto = 50 });

            var creator = new FakturaNexoCreator(nexo, context);
            Assert.True(creator.Create(faktura), creator.Error);

            Assert.Equal(StatusDodaniarejestruVAT.Dodano, faktura.StatusDodania);
            Assert.Equal("FS 1/2024", faktura.NumerDokumentu);
            var platnosc = baza.Tabela<DokumentSprzedazy>().Single().Platnosci.Single();
            Assert.Equal(123M, platnosc.Kwota);
            Assert.Equal(new DateTime(2024, 4, 14), platnosc.Termin);
            // The sales invoice is found by its operation date, the contractor's NIP and the net
            // of 100.
            Assert.True(nexo.FakturaSprzExist(new DateTime(2024, 3, 31), "7010001454", 100M));
        }

        [Fact]
        public void PayrollStats_CountOwnersAndListsOfTheMonthByContractType()
        {
            LogIn();
            using (var c = nexo.Sfera.PodajPolaczenie())
            using (var cmd = c.CreateCommand())
            {
                c.Open();
                // The expected figures follow from these rows. March has two owner settlements.
                // Three wages sit on March list 1 (contract type 1) and one wage on March list 2
                // (type 2). List 5 has no wages. The type 5 list and the February list count in
                // neither figure.
                cmd.CommandText = "INSERT INTO RozliczeniaWlascicielskie (MiesiacNaliczenia) VALUES ('2024-03-01'), ('2024-03-01'), ('2024-04-01');" +
                    "INSERT INTO DefinicjeListPlac (Id, TypUmowy) VALUES (1, 1), (2, 2), (3, 5);" +
                    "INSERT INTO ListyWynagrodzen (Id, Definicja_Id, Miesiac) VALUES (1, 1, '2024-03-01'), (2, 2, '2024-03-01'), (3, 3, '2024-03-01'), (4, 1, '2024-02-01'), (5, 2, '2024-03-01');" +
                    "INSERT INTO Wynagrodzenia (ListaWynagrodzen_Id) VALUES (1), (1), (1), (2), (3), (4);";
                cmd.ExecuteNonQuery();
            }

            // Any day of March selects that month.
            var stat = new InsertNexoStats(nexo).GetKadryStat(nexo.GetDatabaseName("Biuro"), new DateTime(2024, 3, 20));

            Assert.Equal(2, stat.Wlasciciele);
            Assert.Equal(3, stat.IloscPracownikow);
            Assert.Equal(1, stat.IloscUmow);
        }

        [Fact]
        public void PurchaseEntry_WithNoVehicleUse_IsSaved()
        {
            LogIn();
            var entry = Zakup(new KontrahentItem { ID = staly.Id }, (vat23, 100, 23));
            // A missing vehicle use together with a zero cost share must still save the entry.
            entry.EkspoatacjaPojazdu = null;
            entry.UjecieWKosztach = 0;
            var creator = new RejestrVatInsertNexoCretor(nexo, context);

            Assert.True(creator.Create(entry), creator.Error);
            Assert.Single(baza.Tabela<ZapisWEwidencjiVAT>());
        }
    }
}
