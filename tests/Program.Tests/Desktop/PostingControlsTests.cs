/*
 * Tests the posting controls of `InsertClass` and `EnovaClass`, both through the document window
 * and built directly. `LogInGt` and `LogInEnova` each create a database under a unique name and
 * set `ContextApp.PROGRAM_TYP`. They seed the database with an operator, VAT rates, registers or
 * definitions and a contractor, then log in through `FkInit.InitFk`. `Edytor` reaches the
 * controls' private editors by reflection, so a test sets a value where a user would pick it.
 * Scans are dated `Dzien` and carry one line of 100 net and 23 VAT, which is why 123 is expected
 * as the gross.
 */
using System;
using System.Linq;
using System.Reflection;
using Common.Enums;
using Common.FK.Core;
using Common.Scan;
using Common.Scan.View.ViewControl.Enova;
using Common.Scan.View.ViewControl.Insert;
using Common.Scan.View.ViewControl.Insert.Dekret;
using DevExpress.XtraEditors;
using EnovaApi;
using Fk.Enova;
using Fk.Enova.Classes;
using Fk.Insert;
using Fk.Insert.Classes;
using InsertGT;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The posting controls of InsERT GT and enova as the document window drives them: the scanned
    /// invoice is shown, the form checked and the entry saved into the program's stand-in.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class PostingControlsTests
    {
        /// <summary>
        /// One context per test instance, shared by the login, the window and the directly built
        /// controls.
        /// </summary>
        readonly ContextApp context = FakeProgramFk.NewContext();
        /// <summary>
        /// `Dzien` is both the scan date and the working period, and the decree test expects it as
        /// the decree date.
        /// </summary>
        static readonly DateTime Dzien = new DateTime(2026, 3, 2);

        static Faktura Skan(string nip) => new Faktura
        {
            NrFaktury = { NrFaktury = "FZ/" + Guid.NewGuid().ToString("N").Substring(0, 6) },
            Data = { Data = Dzien.ToString("dd-MM-yyyy") },
            Kontrahent = { NIP = nip },
            Platnosc = { Platnosc = "przelew" },
            PozycjeFvat = { PozycjaNr = new[] { new NrPozycjiClass { LpPozycji = 1, StawkaVat = "23", KwotaNetto = 100, KwotaVat = 23 } } }
        };

        /// <summary>
        /// Looks for the field on the control's own type, then on its immediate base only. If
        /// neither declares it, `GetField` returns null and the call throws.
        /// </summary>
        internal static T Edytor<T>(object control, string name) => (T)(control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)
            ?? control.GetType().BaseType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)).GetValue(control);

        /// <summary>
        /// The GT setup seeds three registers: 2 is the default purchase register, 13 is linked to
        /// sales register 9, and the failure test deletes 9.
        /// </summary>
        InsertClass LogInGt(out GtBaza baza)
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Insert;
            var firma = "GT-" + Guid.NewGuid().ToString("N");
            // The database is named with a new GUID, so each test writes to its own `EwidVAT` and
            // `Powiazania`.
            baza = GtSerwer.Baza(firma);
            baza.Operatorzy["Szef"] = "tajne";
            baza.StawkiVat.Add(new GtStawkaVat { Id = 1, Symbol = "23", Stawka = 23 });
            baza.Ewidencje.Add(new GtEwidencja { Id = 2, Nazwa = "Zakup" });
            baza.Ewidencje.Add(new GtEwidencja { Id = 13, Nazwa = "Import usług" });
            baza.Ewidencje.Add(new GtEwidencja { Id = 9, Nazwa = "Import usług (sprzedaż)", Sprzedaz = true });
            baza.Kontrahenci.Add(new GtKontrahent { Id = 1, Symbol = "DOSTAWCA", NIP = "1234563218", Rodzaj = 2 });
            // This decree type is the only one seeded, so index 0 in the decree test selects `FZ`.
            baza.TypyDekretow.Add(new GtTypDekretu { Symbol = "FZ", TypEwidencji = 2 });
            var gt = (InsertClass)FkInit.InitFk(ProgramFKTyp.Insert, context);
            // The error text is passed as the assertion message when the login fails.
            Assert.True(gt.Zaloguj("", firma, "Szef", "tajne", false, null, out string err), err);
            return gt;
        }

        [Fact]
        public void InsertGt_PurchaseScan_IsPostedFromTheDocumentWindowWithItsLinkedSalesEntry()
        {
            var gt = LogInGt(out var baza);
            using (var window = new ScanWindow(context, baza.Nazwa, "5260250274"))
            {
                var skan = Skan("1234563218");
                var df = window.Document(skan);
                window.Login(gt);
                // Choosing register 13 makes the save write the linked sales entry as well.
                window.BeforeSave = c => Edytor<LookUpEdit>(c, "ewidencjaEdit").EditValue = 13;

                window.Open(df);

                var zakup = baza.EwidVAT.Single(e => e.ev_Id.ToString() == df.IdDokProgramFK);
                Assert.Equal(DaneFakturyStatus.Zatwierdzono, df.Status);
                // `ev_RodzajZakupu` must be 2 on the purchase, but unset on the linked sales
                // entry.
                Assert.Equal((skan.NrFaktury.NrFaktury, 13, 123m, 2), (zakup.ev_NrDokumentu, zakup.ev_EwidencjaId, zakup.ev_Brutto, zakup.ev_RodzajZakupu.Value));
                var sprzedaz = baza.EwidVAT.Single(e => e.ev_Id != zakup.ev_Id);
                Assert.Equal((9, skan.NrFaktury.NrFaktury, (int?)null), (sprzedaz.ev_EwidencjaId, sprzedaz.ev_NrDokumentu, sprzedaz.ev_RodzajZakupu));
                // The link is written in both directions, one pair per entry.
                Assert.Equal(new[] { Tuple.Create(zakup.ev_Id, sprzedaz.ev_Id), Tuple.Create(sprzedaz.ev_Id, zakup.ev_Id) }, baza.Powiazania);
            }
        }

        [Fact]
        public void InsertGt_PurchaseWhoseLinkedSalesEntryFails_WritesNoLinks()
        {
            var gt = LogInGt(out var baza);
            // With sales register 9 gone, the linked sales entry cannot be written.
            baza.Ewidencje.RemoveAll(e => e.Id == 9);
            using (var window = new ScanWindow(context, baza.Nazwa, "5260250274"))
            {
                var control = new InsertZakupControl(new FkViewParams { ProgramFk = gt, TypRejestru = TypRejestru.Zakupu, OkresRoboczy = Dzien }) { Context = context };
                control.LoadDataSources();
                control.SetScanSource(Skan("1234563218"));
                Edytor<LookUpEdit>(control, "ewidencjaEdit").EditValue = 13;

                // `NewDocument` still returns true: the purchase is kept, no link is written, and
                // the error shows in the window's messages.
                Assert.True(control.NewDocument());

                Assert.Single(baza.EwidVAT);
                Assert.Empty(baza.Powiazania);
                Assert.Contains("Brak ewidencji 9", window.Messages);
            }
        }

        [Fact]
        public void InsertGt_PurchaseInAnUnlinkedRegister_SavesOneEntry_AndTheNumberIsThenKnown()
        {
            var gt = LogInGt(out var baza);
            var control = new InsertZakupControl(new FkViewParams { ProgramFk = gt, TypRejestru = TypRejestru.Zakupu, OkresRoboczy = Dzien }) { Context = context };
            control.LoadDataSources();
            var skan = Skan("1234563218");
            control.SetScanSource(skan);

            // With no register chosen the entry goes to register 2, and `RejestrExist` then finds
            // the scan's number but not another number.
            Assert.True(control.NewDocument());

            Assert.Equal(2, baza.EwidVAT.Single().ev_EwidencjaId);
            Assert.True(gt.RejestrExist(skan.NrFaktury.NrFaktury));
            Assert.False(gt.RejestrExist("FZ/inny"));
        }

        [Fact]
        public void InsertGt_DecreeControl_PostsTheScanWithItsDecree()
        {
            var gt = LogInGt(out var baza);
            var control = new InsertDekretZakupControl(new FkViewParams { ProgramFk = gt, TypRejestru = TypRejestru.Zakupu, OkresRoboczy = Dzien }) { Context = context };
            control.LoadDataSources();
            control.SetScanSource(Skan("1234563218"));
            // The decree lines add up to the 123 gross: 100 on account 402 and 23 on account 221.
            Edytor<CheckEdit>(control, "dekretCheckEdit").Checked = true;
            Edytor<ComboBoxEdit>(control, "typDekretuComboBoxEdit1").SelectedIndex = 0;
            Edytor<System.Windows.Forms.BindingSource>(control, "kontoItemBindingSource").Add(new KontoItem { Konto = "402", KwotaPln = 100 });
            Edytor<System.Windows.Forms.BindingSource>(control, "kontoItemBindingSource").Add(new KontoItem { Konto = "221", KwotaPln = 23 });

            Assert.True(control.CheckForm());
            Assert.True(control.NewDocument());

            var dekret = baza.Dekrety.Single();
            // The decree points at the single VAT entry, has type `FZ` and is dated `Dzien`.
            Assert.Equal((baza.EwidVAT.Single().ev_Id, "FZ", Dzien), (dekret.EwidVatId, dekret.Typ, dekret.Data));
            Assert.Equal(new[] { ("402", 100m), ("221", 23m) }, dekret.Pozycje.Select(p => (p.Konto, p.KwotaPln)));
        }

        EnovaClass LogInEnova(out EnovaBaza baza)
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Enova;
            baza = EnovaBaza.Utworz("Enova_" + Guid.NewGuid().ToString("N"));
            baza.Operatorzy["Administrator"] = "tajne";
            baza.StawkiVat.Add(new EnovaStawkaVat { ID = 1, Kod = "23%", Procent = 23 });
            // The bank cash register is the default, and the payment method `przelew` is bound to
            // it. That name matches the scan's payment, so `Bank` is expected on the payment.
            var bank = new EnovaEwidencjaSP { ID = 2, Nazwa = "Bank", Domyslna = true };
            baza.EwidencjeSP.Add(bank);
            baza.SposobyZaplaty.Add(new EnovaSposobZaplaty { ID = 2, Nazwa = "przelew", Ewidencja = bank });
            // `ZAK` is the only definition seeded, and the purchase test selects it in
            // `definicjaEdit`.
            baza.Definicje.Add(new EnovaDefinicja { ID = 1, Symbol = "ZAK", Zakup = true });
            // `RodzajPodmiotuZakup` 1 reads back from the posted entry as `Unijny`.
            baza.Dodaj(new EnovaKontrahent { Kod = "DOSTAWCA", NIP = "1234563218", RodzajPodmiotuZakup = 1 });
            var enova = (EnovaClass)FkInit.InitFk(ProgramFKTyp.Enova, context);
            Assert.True(enova.Zaloguj("", baza.Nazwa, "Administrator", "tajne", false, null, out string err), err);
            return enova;
        }

        [Fact]
        public void Enova_Scan_IsPostedFromTheDocumentWindowWithItsPayment_AndTheRowKeepsItsEntry()
        {
            var enova = LogInEnova(out var baza);
            using (var window = new ScanWindow(context, enova.Firma.NazwaProgramFK, "5260250274"))
            {
                var skan = Skan("1234563218");
                var df = window.Document(skan);
                window.Login(enova);
                window.BeforeSave = c => Edytor<LookUpEdit>(c, "definicjaEdit").EditValue = "ZAK";

                window.Open(df);

                var doc = baza.Dokumenty.Single();
                Assert.Equal((DaneFakturyStatus.Zatwierdzono, doc.ID.ToString()), (df.Status, df.IdDokProgramFK));
                // `ZAK/1/2026` is the first number under definition `ZAK` in the year of `Dzien`,
                // and the payment is the full 123 gross.
                Assert.Equal(("ZAK/1/2026", 1, 123m, "Bank"), (doc.Numer, doc.RodzajPodmiotu, doc.Platnosci.Single().Kwota, doc.Platnosci.Single().Ewidencja.Nazwa));
                Assert.True(doc.Platnosci.Single().Zobowiazanie);
                var read = (RejestrVatEnovaItem)enova.GetRVatByID(df.IdDokProgramFK);
                Assert.Equal((skan.NrFaktury.NrFaktury, 100m, "Unijny"), (read.NumerDokumentu, read.RazemNetto, read.RodzajPodmiotu.Nazwa));
            }
        }

        /// <summary>
        /// A scan the OCR recognised nothing of opens in the document window, for the user to type
        /// the invoice in.
        /// </summary>
        [Theory]
        [InlineData(ProgramFKTyp.Insert)]
        [InlineData(ProgramFKTyp.Enova)]
        public void UnrecognisedScan_OpensInTheDocumentWindow(ProgramFKTyp typ)
        {
            // The theory reuses the GT or enova login, keeping only the program object.
            IProgramFKClass program = typ == ProgramFKTyp.Insert ? (IProgramFKClass)LogInGt(out _) : LogInEnova(out _);
            using (var window = new ScanWindow(context, program.Firma.NazwaProgramFK, "5260250274"))
            {
                // An empty scan has no number, date, contractor or lines.
                var df = window.Document(new Faktura());
                window.Login(program);
                var otwarty = false;
                // The hook runs only if the posting control is shown, so the flag proves the
                // window opened. The window's messages become the failure text.
                window.BeforeSave = c => otwarty = true;

                window.Open(df);

                Assert.True(otwarty, string.Join("\n", window.Messages));
            }
        }
    }
}
