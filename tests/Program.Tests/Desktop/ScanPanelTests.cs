using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.Enums;
using Common.Scan.Classes;
using Common.Scan.View.Modules;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Fk.InsertNexo.ApiItems;
using Common.FK.Core;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.DB;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The scanned-documents module (ScanPanelBase) on a shown window: a client's documents from
    /// the program's database, their state from the accounting program, deletion, commits of
    /// checked invoices with their PDF and contractor. Message boxes are answered Yes and their
    /// texts kept.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class ScanPanelTests : IClassFixture<NexoV2Tests.Server>, IDisposable
    {
        readonly ContextApp context = FakeProgramFk.NewContext();
        readonly ScanWindow window;
        readonly ScanWindow.Panel panel;
        readonly List<string> messages;
        readonly Kontrahenci klient;

        readonly NexoV2Tests.Server server;

        public ScanPanelTests(NexoV2Tests.Server server)
        {
            this.server = server;
            // A fresh GUID gives the scan-service address a different value in every test
            // instance.
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.SCAN_SERVICE_URL, "http://scan.test/" + Guid.NewGuid().ToString("N"), context.DbSession);
            window = new ScanWindow(context, "Firma1", "5260250274");
            (panel, messages, klient) = (window.Module, window.Messages, window.Klient);
        }

        public void Dispose() => window.Dispose();

        /// <summary>
        /// Saves an open, local, unprocessed purchase document of the client (or of k), with a PDF
        /// in the client's folder. Slashes become underscores so the number can name the file, e.g.
        /// FZ/7/2026 gives FZ_7_2026.pdf.
        /// </summary>
        DaneFaktury Document(string numer, string nip, string idFk = null, Kontrahenci k = null)
        {
            Directory.CreateDirectory(klient.FolderPath);
            var pdf = Path.Combine(klient.FolderPath, numer.Replace('/', '_') + ".pdf");
            File.WriteAllText(pdf, "%PDF");
            var faktura = new Faktura { NrFaktury = { NrFaktury = numer }, Data = { Data = DateTime.Today.ToString("dd-MM-yyyy") }, Kontrahent = { NIP = nip, Nazwa = "Dostawca " + nip, FlagaNip = true } };
            var df = new DaneFaktury
            {
                Kontrahent = k ?? klient, DaneFakturyType = DaneFakturyType.Zakupowa, Status = DaneFakturyStatus.OPEN, DataSkanowania = DateTime.Now,
                PrzetworzonoPlik = false, Local = true, PdfName = pdf, IdDokProgramFK = idFk, Xml = Faktura.SerializeObject(faktura)
            };
            context.DbSession.Save(df);
            return df;
        }

        /// <summary>
        /// Login options cover the last seven days and all document types. trybPoprawiania switches
        /// on correction mode, which changes the status a commit sets.
        /// </summary>
        LoginFkDialogResult Options(IProgramFKClass program, bool trybPoprawiania = false) => new LoginFkDialogResult
        {
            ProgramFK = program, DataOd = DateTime.Today.AddDays(-7), DataDo = DateTime.Today, OkresRoboczy = DateTime.Today, TypDokumentu = "Wszystkie", TrybPoprawiania = trybPoprawiania
        };

        /// <summary>
        /// The program's company carries the window's client name and NIP.
        /// </summary>
        FakeProgramFk Program()
        {
            var program = new FakeProgramFk();
            program.Firma.NazwaProgramFK = "Firma1";
            program.Firma.NIP = klient.NIP;
            return program;
        }

        [Fact]
        public void TheClientsDocumentsAreListedWithTheirEntryInTheProgram_AndOneIsDeleted()
        {
            var program = Program();
            var pozycja = new PozycjaRejestruItem();
            pozycja.AddKwoty(100, 23);
            // Register 7 holds 100 net at 23, i.e. 123 gross. The document with IdDokProgramFK "7"
            // is linked to it, so its row shows that number and gross.
            program.Rejestry["7"] = new RejestrVatItem { ID = 7, NumerDokumentu = "FZ/7/2026", DataDokumentu = DateTime.Today, Pozycje = { pozycja } };
            Document("FZ/7/2026", "7010001454", "7");
            var other = Document("FZ/8/2026", "7010001454");
            var innyKlient = new Kontrahenci { OptimaLogin = "Inny", NIP = "1111111111" };
            context.DbSession.Save(innyKlient);
            // A document of another client must not be listed.
            Document("FZ/9/2026", "7010001454", null, innyKlient);

            panel.Login(Options(program));

            Assert.Equal(new[] { "FZ/7/2026", "FZ/8/2026" }, panel.Rows.Select(r => r.Faktura.NrFaktury.NrFaktury));
            Assert.Equal("FZ/7/2026", panel.Rows[0].NumerDokumentu);
            Assert.Equal(123m, panel.Rows[0].Brutto);
            // A document linked to a register entry counts as fully recognised.
            Assert.Equal(100m, panel.Rows[0].ProcentRozpoznania);
            Assert.Null(panel.Rows[1].NumerDokumentu);

            // Row 1 is FZ/8/2026, the one with no entry in the program. Deleting it needs a
            // confirmation and ends with a done message.
            panel.View.FocusedRowHandle = 1;
            panel.Click("Usuń");

            Assert.Equal(new[] { "FZ/7/2026" }, panel.Rows.Select(r => r.Faktura.NrFaktury.NrFaktury));
            Assert.False(File.Exists(other.PdfName));
            // A new session reads from the database and not from the panel's session cache, so the
            // null proves the record is gone.
            using (var session = context.SessionFactory.OpenSession())
                Assert.Null(session.Get<DaneFaktury>(other.ID));
            Assert.Equal(new[] { Meltalix.Lang.MainLang.delete_row_quest, Meltalix.Lang.MainLang.rows_delete }, messages);
        }

        /// <summary>
        /// OCR on demand reads each new scan of the client, with the invoice of its XML when one
        /// lies beside it, into a document of the client; the XML is no scan of its own.
        /// </summary>
        [Fact]
        public void OcrOnDemand_ReadsTheClientsNewScans_EachWithTheInvoiceOfItsXml()
        {
            // New scans are taken from the client's purchase temp folder. The XML beside skan1.pdf
            // carries that scan's invoice and is no document of its own.
            var nowe = new ClientMainPathGenerator(klient).ZakupPath.TmpDirFull;
            Directory.CreateDirectory(nowe);
            File.WriteAllText(Path.Combine(nowe, "skan1.pdf"), "%PDF-1");
            File.WriteAllText(Path.Combine(nowe, "skan1.xml"), Faktura.SerializeObject(new Faktura { NrFaktury = { NrFaktury = "FZ/5/2026" }, Kontrahent = { NIP = "7010001454" } }));
            File.WriteAllText(Path.Combine(nowe, "skan2.pdf"), "%PDF-2");
            panel.Login(Options(Program()));

            panel.Click("OCR na żądanie");
            panel.Click("Odśwież");

            // skan2 has no XML beside it, so its invoice number stays empty.
            Assert.Equal(new[] { ("skan1.pdf", "FZ/5/2026"), ("skan2.pdf", "") }, panel.Rows.Select(r => (Path.GetFileName(r.DaneFaktury.PdfName), r.Faktura.NrFaktury.NrFaktury)).OrderBy(r => r.Item1));
            // Reading leaves the new-scans folder empty, XML included.
            Assert.Empty(Directory.GetFiles(nowe));
        }

        [Fact]
        public void ACheckedInvoiceIsCommittedWithItsPdfAndContractorInTheProgram()
        {
            // The program type is static, so it stays set for later tests in the same process.
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo2;
            var nexo = server.Nexo;
            var entry = new RejestrVatInsertNexoItem
            {
                TypRejestru = TypRejestru.Zakupu, NumerDokumentu = "FZ/77/2026", DataWystawienia = DateTime.Today,
                Kontrahent = (KontrahentItem)nexo.GetKontrahentItemByAkronim("DOSTAWCA"), Rejestr = nexo.RejestryVatZakupu[0]
            };
            var line = new PozycjaVatInsertNexo(nexo, TypRejestru.Zakupu, nexo.NazwyStawekVat);
            line.Init(100, 23, 123, nexo.StawkaVatBySymbol(StawkaVatSymbol.p23).ID);
            entry.Pozycje.Add(line);
            var creator = nexo.GetRvatCreator(context);
            // The register entry is created in the program first, so the document can link to it
            // through creator.IdFk.
            Assert.True(creator.Create(entry), creator.Error);
            var df = Document("FZ/77/2026", "7010001454", creator.IdFk);
            panel.Login(Options(nexo));
            var row = panel.Rows.Single();
            // A status of 0 means the contractor with this NIP is not yet in the program. After
            // "Dodaj kontrahenta" it is, and the status becomes 1.
            Assert.Equal(0, row.KontrahentStatus);

            panel.View.FocusedRowHandle = 0;
            panel.Click("Dodaj kontrahenta");
            var nowy = nexo.KontrahentExistByNip("7010001454");
            Assert.True(nowy.Exist);
            var faktura = Faktura.DeserializeXml(df.Xml);
            // The commit takes the contractor's program ID from the invoice, so the new
            // contractor's ID is set on it before committing.
            faktura.Kontrahent.IdFk = nowy.ItemId.ToString();
            var commit = new CommitFvatItem { Data = row, FaktutaNew = faktura };
            panel.CommitFvat(commit, "", Stopwatch.StartNew());
            panel.DodajPdfToFk(row, commit);

            Assert.Equal(1, row.KontrahentStatus);
            using (var session = context.SessionFactory.OpenSession())
            {
                var saved = session.Get<DaneFaktury>(df.ID);
                Assert.Equal(DaneFakturyStatus.Zatwierdzono, saved.Status);
                Assert.Equal(nowy.ItemId.ToString(), Faktura.DeserializeXml(saved.Xml).Kontrahent.IdFk);
                Assert.Equal("jan", saved.Zatwierdzil);
                // One committed invoice adds one to the invoices entered.
                Assert.Equal(1, session.Query<Statystyki>().Single().IloscFakturWprowadzonych);
            }
            Assert.Empty(messages);
        }

        /// <summary>
        /// After a commit, OPEN becomes Zatwierdzono and CorrectMode becomes SttorZatwierdzono,
        /// both counted as entered. In correction mode the status becomes CorrectMode, counted as
        /// corrected. A document marked not for posting becomes ExcludeFromPrinting and is not
        /// counted.
        /// </summary>
        [Theory]
        [InlineData(false, false, DaneFakturyStatus.OPEN, DaneFakturyStatus.Zatwierdzono, 1, 0)]
        [InlineData(false, false, DaneFakturyStatus.CorrectMode, DaneFakturyStatus.SttorZatwierdzono, 1, 0)]
        [InlineData(true, false, DaneFakturyStatus.OPEN, DaneFakturyStatus.CorrectMode, 0, 1)]
        [InlineData(false, true, DaneFakturyStatus.OPEN, DaneFakturyStatus.ExcludeFromPrinting, 0, 0)]
        public void Commit_SetsTheStatusOfTheModeAndCountsIt(bool trybPoprawiania, bool nieDoKsiegowania, DaneFakturyStatus before, DaneFakturyStatus after, int wprowadzone, int poprawione)
        {
            var df = Document("FZ/1/2026", "7010001454");
            df.Status = before;
            panel.Login(Options(Program(), trybPoprawiania));

            panel.CommitFvat(new CommitFvatItem { Data = panel.Rows.Single(), FaktutaNew = new Faktura(), NieDoKsiegowania = nieDoKsiegowania }, "", Stopwatch.StartNew());

            using (var session = context.SessionFactory.OpenSession())
            {
                Assert.Equal(after, session.Get<DaneFaktury>(df.ID).Status);
                var statystyka = session.Query<Statystyki>().Single();
                Assert.Equal(new[] { wprowadzone, poprawione }, new[] { statystyka.IloscFakturWprowadzonych, statystyka.IloscFakturPoprawionych });
            }
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void RowMenu_OffersDownloadAgainOnlyForWebDocuments(bool local, bool offered)
        {
            // Local false marks a document downloaded from the web, and only those offer "Download
            // again".
            Document("FZ/1/2026", "7010001454").Local = local;
            panel.Login(Options(Program()));
            var e = new PopupMenuShowingEventArgs(new GridViewMenu(panel.View), new GridHitInfo(0));

            // The menu handler is private, so reflection calls it with the view and with event
            // args for a click on row 0.
            typeof(ScanPanelBase).GetMethod("FakturyView_PopupMenuShowing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { panel.View, e });

            Assert.Equal(offered, e.Menu.Items.Single(i => (string)i.Tag == "DownloadAgain").Visible);
        }

        [Fact]
        public void ADocumentWithNoProcessedFlag_IsDeletedWithItsPdf()
        {
            var df = Document("FZ/8/2026", "7010001454");
            // A null processed flag must not stop the deletion. The flush writes the null so the
            // panel loads it from the database.
            df.PrzetworzonoPlik = null;
            context.DbSession.Flush();
            panel.Login(Options(Program()));

            panel.View.FocusedRowHandle = 0;
            panel.Click("Usuń");

            Assert.Empty(panel.Rows);
            Assert.False(File.Exists(df.PdfName));
            // These are the same two messages as for any other deletion.
            Assert.Equal(new[] { Meltalix.Lang.MainLang.delete_row_quest, Meltalix.Lang.MainLang.rows_delete }, messages);
        }
    }
}
