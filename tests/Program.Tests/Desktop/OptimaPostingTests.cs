/*
 * Tests that scanned invoices are posted into the host behind `OptimaClass`, both through the
 * document window and through a purchase control built directly. Each test instance gets a fresh
 * company and operator with random names. The constructor seeds that company's register names,
 * contractors, categories, VAT rates, currency and payment form, then logs in through
 * `LoginFkCore` and opens a `ScanWindow`. `Dispose` later closes the window and logs out. Window
 * tests register a scan with `Document`, call `Login`, may set a `BeforeSave` hook to act on the
 * control, then call `Open`. The other tests call the control's protected rules through the nested
 * `Zakup` subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CDNBase;
using CDNHeal;
using CDNHeal2;
using CDNKONFIGLib;
using CDNRVAT;
using Common.Enums;
using Common.FK.Core;
using Common.Scan;
using Common.Scan.View.ViewControl;
using Fk.Optima;
using Meltalix.Business;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// Posting scanned invoices into the accounting host: the module opens a document in its
    /// window with the host's posting control, whose save writes the register entry on the host's
    /// stand-in and commits the document. Message boxes are answered Yes, the window is saved and
    /// the reverse-charge dialog confirmed as a user would.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class OptimaPostingTests : IDisposable
    {
        /// <summary>
        /// The random suffixes keep each test instance from reusing another's company or operator
        /// name.
        /// </summary>
        readonly string firma = "Firma " + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string op = "OP" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// One context serves the posting login, the window and the directly built controls.
        /// </summary>
        readonly ContextApp context = FakeProgramFk.NewContext();
        readonly ScanWindow window;
        readonly OptimaClass optima;

        public OptimaPostingTests()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.Optima;
            // The reverse-charge test expects its internal sales document in this register, and
            // reads `SPRZEDAŻ` back from it.
            ContextApp.RejestrSprzedazyOdwrOb = "SPRZEDAŻ";
            // The operator and password set here are the ones `app.Login` and `LoginFkCore.Login`
            // use below.
            HostStore.Operator(op).Haslo = "tajne";
            var app = new ApplicationClass();
            app.LockApp(1);
            var login = app.Login(op, "tajne", firma);
            var konfig = (IKonfiguracja)login.CreateObject("CDNKonfig.Konfiguracja");
            // The first test reads `ZAKUP` and `SPRZEDAŻ` back as the registers of its purchase
            // and sale, so these two names set where entries of each kind go.
            konfig.Value[OptimaClass.KonfigRejestryZakup] = "ZAKUP";
            konfig.Value[OptimaClass.KonfigRejestrySprzedaz] = "SPRZEDAŻ";
            var s = (AdoSession)login.CreateSession();
            // The first test gives this NIP with dashes and expects `ACME` as the purchase's
            // contractor.
            Dodaj<CDNHeal.Kontrahent>(s, "CDN.Kontrahenci", k => { k.Akronim = "ACME"; k.Nazwa1 = "Acme"; k.Nip = "1234563218"; });
            // `BUDEX` is the seller in the reverse-charge test.
            Dodaj<CDNHeal.Kontrahent>(s, "CDN.Kontrahenci", k => { k.Akronim = "BUDEX"; k.Nazwa1 = "Budex"; k.Nip = "7010001454"; k.Export = 5; });
            Dodaj<Kategoria>(s, "CDN.Kategorie", k => { k.Kod = "TOWARY"; k.Opis = "Zakup towarów"; k.Typ = 1; k.KolumnaKPIR = 10; });
            // The category-mapping test expects kind 5, rate `8%`, deduction 2 and column 13 to be
            // copied onto a mapped line.
            Dodaj<Kategoria>(s, "CDN.Kategorie", k => { k.Kod = "PALIWO"; k.Opis = "Paliwo"; k.Typ = 1; k.KolumnaKPIR = 13; k.Odliczenia = 2; k.RodzajZakupu = 5; k.StawkaVat = "8%"; });
            Dodaj<Kategoria>(s, "CDN.Kategorie", k => { k.Kod = "USŁUGI"; k.Opis = "Sprzedaż usług"; k.Typ = 2; k.KolumnaKPIR = 7; });
            // `ZW` and `NP` share the value 0 with `0%`, so the rate-mapping test can only tell
            // them apart by name.
            foreach (var (nazwa, stawka) in new[] { ("23%", 23M), ("8%", 8M), ("0%", 0M), ("ZW", 0M), ("NP", 0M) })
                Dodaj<CfgStawka>(s, "CDN.CfgStawki", c => { c.Nazwa = nazwa; c.Stawka = stawka; });
            Dodaj<Waluta>(s, "CDN.Waluty", w => w.Symbol = "PLN");
            Dodaj<FormaPlatnosci>(s, "CDN.FormyPlatnosci", f => f.Nazwa = "przelew");
            // Nothing added through `Dodaj` is written until this save, which comes before the
            // posting login reads the company.
            s.Save();
            optima = (OptimaClass)LoginFkCore.Login(ProgramFKTyp.Optima, context, op, "tajne", firma);

            window = new ScanWindow(context, firma, "5213609527");
        }

        /// <summary>
        /// The window is disposed before the posting session is logged out.
        /// </summary>
        public void Dispose()
        {
            window.Dispose();
            optima.Wyloguj();
        }

        /// <summary>
        /// Creates the collection named by `progId`, adds a new item to it, and passes that item to
        /// `ustaw` to fill in.
        /// </summary>
        static void Dodaj<T>(AdoSession s, string progId, Action<T> ustaw)
        {
            ustaw((T)((IAdoCollection)s.CreateObject(progId, null)).AddNew(null));
        }

        /// <summary>
        /// Builds a scan dated today as yyyy-MM-dd, with each number, NIP and payment flag set, and
        /// one line per tuple. It then registers the scan with the window as `typ`.
        /// </summary>
        DaneFaktury Document(DaneFakturyType typ, string numer, string nip, params (decimal netto, decimal vat, StawkaVatMob stawka)[] pozycje) => window.Document(new Faktura
        {
            NrFaktury = { NrFaktury = numer, FlagaNrFaktury = true }, Data = { Data = DateTime.Today.ToString("yyyy-MM-dd") },
            Kontrahent = { NIP = nip, FlagaNip = true }, Platnosc = { Platnosc = "przelew", FlagaPlatnosc = true },
            PozycjeFvat = { PozycjaNr = pozycje.Select(p => new NrPozycjiClass { KwotaNetto = p.netto, KwotaVat = p.vat, StawkaVatMob = p.stawka }).ToArray() }
        }, typ);

        /// <summary>
        /// Lists every entry read from the `CDN.RejestryVat` collection.
        /// </summary>
        List<VAT> Wpisy() => optima.Obiekty<VAT>("CDN.RejestryVat").ToList();

        [Fact]
        public void PurchaseAndSaleFromScansAreSavedInTheHostAndCommitted()
        {
            // Two lines at different rates check that each line keeps its own rate: 100+23 at 23%
            // and 50+4 at 8%.
            var zakup = Document(DaneFakturyType.Zakupowa, "FZ/1/2026", "123-456-32-18", (100, 23, StawkaVatMob.vat23), (50, 4, StawkaVatMob.vat08));
            var sprzedaz = Document(DaneFakturyType.Sprzedazowa, "FS/1/2026", "1234563218", (200, 46, StawkaVatMob.vat23));
            window.Login(optima);
            List<object> stawki = null;
            // The hook runs just before the save, so it records the rate names the grid showed for
            // the scanned lines.
            window.BeforeSave = c => stawki = ScanWindow.Cells(c, "IDStawkaVat").Select(k => k.FormattedValue).ToList();

            window.Open(zakup);
            Assert.Equal(new object[] { "23%", "8%" }, stawki);
            window.Open(sprzedaz);

            // `Typ` reads back as 1 for the purchase and 2 for the sale.
            var z = (VAT)optima.GetRejestrVatByID(zakup.IdDokProgramFK, optima.CreateAdoSession());
            Assert.Equal((1, "ZAKUP", "FZ/1/2026", "ACME"), (z.Typ, z.Rejestr, z.Dokument, ((IKontrahent)z.Podmiot).Akronim));
            Assert.Equal(new[] { (100M, 23M, "23%"), (50M, 4M, "8%") }, z.Elementy.Cast<VATElement>().Select(e => (e.Netto, e.VAT, e.StawkaObj.Nazwa)));
            var s = (VAT)optima.GetRejestrVatByID(sprzedaz.IdDokProgramFK, optima.CreateAdoSession());
            Assert.Equal((2, "SPRZEDAŻ", "FS/1/2026", 200M), (s.Typ, s.Rejestr, s.Dokument, s.Elementy.Cast<VATElement>().Single().Netto));
            Assert.Equal(DaneFakturyStatus.Zatwierdzono, zakup.Status);
            // The committed document's stored XML still holds the scanned number.
            Assert.Equal("FZ/1/2026", Faktura.DeserializeXml(zakup.Xml).NrFaktury.NrFaktury);
        }

        [Fact]
        public void ReverseChargePurchaseMakesItsInternalSalesAndPurchaseDocuments()
        {
            var zakup = Document(DaneFakturyType.Zakupowa, "FZ/2/2026", "7010001454", (1000, 0, StawkaVatMob.NP));
            window.Login(optima);

            window.Open(zakup);

            var wpisy = Wpisy();
            // The entries form a chain through `VanOrgID`: the internal sale points at the
            // purchase, and the internal purchase points at the internal sale.
            var z = wpisy.Single(v => v.ID.ToString() == zakup.IdDokProgramFK);
            var fsw = wpisy.Single(v => v.VanOrgID == z.ID);
            var fzw = wpisy.Single(v => v.VanOrgID == fsw.ID);
            // The scanned purchase stays non-internal at its 1000 net. Both internal documents
            // carry that amount at `23%`, although the scanned line was `NP`.
            Assert.Equal((1, 0, 1000M), (z.Typ, z.Wewnetrzna, z.Elementy.Cast<VATElement>().Single().Netto));
            Assert.Equal((2, 1, "SPRZEDAŻ"), (fsw.Typ, fsw.Wewnetrzna, fsw.Rejestr));
            Assert.Equal((1, 1, "ZAKUP"), (fzw.Typ, fzw.Wewnetrzna, fzw.Rejestr));
            Assert.All(new[] { fsw, fzw }, v => Assert.Equal((1000M, "23%"), (v.Elementy.Cast<VATElement>().Single().Netto, v.Elementy.Cast<VATElement>().Single().StawkaObj.Nazwa)));
        }

        [Fact]
        public void TextInTheDaysField_LeavesTheDueDate()
        {
            var zakup = Document(DaneFakturyType.Zakupowa, "FZ/3/2026", "1234563218", (100, 23, StawkaVatMob.vat23));
            window.Login(optima);
            (object przed, object po) termin = default;
            window.BeforeSave = c =>
            {
                termin.przed = PostingControlsTests.Edytor<DevExpress.XtraEditors.DateEdit>(c, "terminEdit").EditValue;
                PostingControlsTests.Edytor<DevExpress.XtraEditors.TextEdit>(c, "dniEdit").Text = "abc";
                termin.po = PostingControlsTests.Edytor<DevExpress.XtraEditors.DateEdit>(c, "terminEdit").EditValue;
            };

            window.Open(zakup);

            // The save must not surface a `FormatException` message, must leave the due date as it
            // was, and must still commit.
            Assert.DoesNotContain(window.Messages, m => m.Contains(nameof(FormatException)));
            Assert.Equal(termin.przed, termin.po);
            Assert.Equal(DaneFakturyStatus.Zatwierdzono, zakup.Status);
        }
            /// <summary>
        /// The purchase control with its rules open to the test.
        /// </summary>
        class Zakup : OptimaZakupControl
        {
            public Zakup(FkViewParams p) : base(p) { }
            /// <summary>
            /// Runs the category rule with its second argument true, as the grid does when a
            /// category cell changes.
            /// </summary>
            public void Mapuj(PozycjaClass poz) => KategoriaGridChange(poz, true);
            public void Podziel(PozycjaClass poz) => PodzielPozycje(poz, 50, false);
            /// <summary>
            /// `Single` means the binding source must hold exactly one line, which in the split
            /// test is the part added by the first split.
            /// </summary>
            public PozycjaClass Dodana => pozycjaClassBindingSource.Cast<PozycjaClass>().Single();
            /// <summary>
            /// Wraps the read rate and its text in a scan line and asks the control which host rate
            /// matches it.
            /// </summary>
            public StawkaVat Stawka(StawkaVatMob mob, string tekst = "") => GetStawkaVatByName(new NrPozycjiClass { StawkaVatMob = mob, StawkaVat = tekst });
        }

        Zakup Control()
        {
            // Category mapping is switched on and the working period is today. No scan is set, so
            // only the data sources are loaded.
            var c = new Zakup(new FkViewParams { ProgramFk = optima, TypRejestru = TypRejestru.Zakupu, Edit = true, OdwzorowanieKategorii = true, OkresRoboczy = DateTime.Today });
            c.DaneFaktury = new DaneFaktury { Status = DaneFakturyStatus.OPEN };
            c.Context = context;
            c.LoadDataSources();
            return c;
        }

        [Fact]
        public void Split5050_HalvesTheLineOnceIntoADeductibleAndANonDeductiblePart_KeepingTheTotals()
        {
            // With 101.99 net and 23.45 VAT the split leaves 51.00 on the line and adds a 50.99
            // line, while the VAT halves still sum to 23.45.
            var poz = new PozycjaClass(optima) { Netto = 101.99M, VAT = 23.45M };

            var c = Control();

            c.Podziel(poz);
            // The second call must leave both lines as they are, which `Dodana` checks by
            // expecting a single added line.
            c.Podziel(poz);

            Assert.Equal((51.00M, 1, 50.99M, 0, true), (poz.Netto, poz.OdliczeniaID, c.Dodana.Netto, c.Dodana.OdliczeniaID, c.Dodana.Podzielono));
            Assert.Equal(23.45M, poz.VAT + c.Dodana.VAT);
        }

        [Fact]
        public void CategoryMapping_SetsTheCategorysKindRateDeductionAndColumn_AndAnUnknownCodeIsCleared()
        {
            var c = Control();
            // The lower-case code must still find `PALIWO`.
            var poz = new PozycjaClass(optima) { Kategoria = "paliwo" };
            var nieznana = new PozycjaClass(optima) { Kategoria = "BRAK", KategoriaOpis = "x" };

            c.Mapuj(poz);
            c.Mapuj(nieznana);

            Assert.Equal(("PALIWO", "Paliwo", 5, "8%", 2, 13), (poz.Kategoria, poz.KategoriaOpis, poz.RodzajID, poz.StawkaVat.Nazwa, poz.OdliczeniaID, poz.KolumnaID));
            // An unknown code clears both the code and the description.
            Assert.Equal((string.Empty, string.Empty), (nieznana.Kategoria, nieznana.KategoriaOpis));
        }

        [Fact]
        public void RateMapping_ReadRatesFindTheHostsRatesByValueOrName()
        {
            var c = Control();

            // `Inna` with the text `zw` falls back to the rate found by that name.
            Assert.Equal(new[] { "23%", "8%", "ZW", "NP", "ZW" },
                new[] { c.Stawka(StawkaVatMob.vat23), c.Stawka(StawkaVatMob.vat08), c.Stawka(StawkaVatMob.ZW), c.Stawka(StawkaVatMob.NP), c.Stawka(StawkaVatMob.Inna, "zw") }.Select(st => st.Nazwa));
            // `Assert.Throws` needs the exact type `Exception`, not a subclass.
            Assert.Throws<Exception>(() => c.Stawka(StawkaVatMob.bezVat));
        }
    }
}
