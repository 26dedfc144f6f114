using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common.CRM.View;
using Common.Enums;
using Common.Konektor;
using Common.Konektor.Creators;
using Common.Konektor.ParamItems;
using Common.UI.Dialogs;
using Fk.InsertNexo.Dialogs;
using Fk.InsertNexoV2;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.Data.Items;
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate.Linq;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// Online invoices downloaded from the SOAP invoice service's stand-in and imported into nexo
    /// (V2, this class's stand-in service), and the CRM helpers on the same program.
    /// </summary>
    public partial class NexoV2Tests
    {
        readonly SOAPMeltalix soap = new SOAPMeltalix();
        readonly ContextApp online = new ContextApp();
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test opens its own database
        /// file in the temp directory.
        /// </summary>
        readonly string onlineDb = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "meltalix-test-" + Guid.NewGuid().ToString("N") + ".db");
        Kontrahenci klient;

        /// <summary>
        /// The client of the online invoices, in the import's own program database.
        /// </summary>
        void OnlineClient()
        {
            // PROGRAM_TYP is static and shared with every test of the collection, so it is set
            // again before OpenDb.
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo2;
            online.OpenDb(onlineDb);
            online.LoginUser = new Users { Name = "Anna" };
            // A random 10-character NIP makes the seller, and every invoice id built from it,
            // unique to this test in the service the class shares.
            klient = new Kontrahenci { OptimaLogin = "Firma1", NIP = Guid.NewGuid().ToString("N").Substring(0, 10) };
            online.DbSession.Save(klient);
            online.DbSession.Flush();
        }

        /// <summary>
        /// Each invoice has one 23% line of 100 + 23 = 123, which the module test reads back as the
        /// row's totals. The object is returned because the service changes it in place: the tests
        /// read its status back and re-date it.
        /// </summary>
        invoice Invoice(string id, int day, string buyerNip, string nipType, string isPerson, string name, string status = "0")
        {
            var i = new invoice
            {
                id = klient.NIP + id, sellerNip = klient.NIP, number = "FV/" + id, issueDate = new DateTime(2024, 3, day), saleDate = new DateTime(2024, 3, day),
                buyerName = name, buyerNip = buyerNip, buyerNipType = nipType, buyerIsPerson = isPerson, status = status,
                items = new[] { new invoiceItem { vatRate = "23", net = 100, vat = 23, gross = 123, netCurrency = 100, vatCurrency = 23, grossCurrency = 123 } }
            };
            soap.Service.AddInvoice(ContextApp.API_KEY, i);
            return i;
        }

        /// <summary>
        /// The import's messages, in the order it reports them.
        /// </summary>
        class Log : IProgress<Common.Core.Items.ProgressItem>
        {
            public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
            public void Report(Common.Core.Items.ProgressItem p) => Messages.Add(p.Message);
        }

        /// <summary>
        /// Presses OK on the next dialog of type T; a message shown instead is closed, and a
        /// dialog that stays open with it.
        /// </summary>
        static void OkOnNextDialog<T>() where T : BaseOkDialog
        {
            // A Forms timer ticks only while a message loop runs, so it fires inside the modal
            // loop of the dialog that the code under test opens.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                // Any other visible form, such as a message box, is closed so that it cannot hold
                // up the dialog.
                forms.Where(f => !(f is BaseOkDialog)).ToList().ForEach(f => f.Close());
                var dlg = forms.OfType<T>().FirstOrDefault();
                if (dlg == null)
                    return;
                // The timer is disposed before the click so that no later tick presses OK on
                // another dialog.
                timer.Dispose();
                LoginDialogs.All<Button>(dlg).Single(b => b.Text == "OK").PerformClick();
                // If OK left the dialog open, closing it keeps the test from waiting forever.
                if (dlg.DialogResult != DialogResult.OK)
                    dlg.Close();
            };
            timer.Start();
        }

        [Fact]
        public void MonthOfInvoices_IsDownloadedAndImportedIntoNexoWithTheStatusSentBack()
        {
            OnlineClient();
            Invoice("1", 5, "113-285-38-69", "0", "0", "Dostawca sp. z o.o.");
            var nowy = Invoice("2", 6, "5252248481", "0", "0", "Nowy Nabywca sp. z o.o.");
            Invoice("3", 7, "1132853869", "0", "0", "Dostawca sp. z o.o.", "1");
            // This fourth invoice has only an April sale date. It lies outside the month of 20
            // March, so three rows are expected.
            soap.Service.AddInvoice(ContextApp.API_KEY, new invoice { id = klient.NIP + "4", sellerNip = klient.NIP, saleDate = new DateTime(2024, 4, 1) });

            // Both creators download for the month of the given date, one for invoices and one for
            // corrections.
            new FakturyOnlineCreator(klient, online, soap).DownloadInvoices(new DateTime(2024, 3, 20));
            new FakturyKorektyOnlineCreator(klient, online, soap).DownloadInvoices(new DateTime(2024, 3, 20));
            var rows = online.DbSession.Query<FakturyOnline>().Where(f => f.Kontrahenci.ID == klient.ID).OrderBy(f => f.Numer).ToList();
            // The rows are ordered FV/1, FV/2, FV/3. Status "1" in the service arrives as
            // ZAKSIEGOWANY and the rest arrive as NO_IMPORT.
            Assert.Equal(new[] { FakturyOnlineFlag.NO_IMPORT, FakturyOnlineFlag.NO_IMPORT, FakturyOnlineFlag.ZAKSIEGOWANY }, rows.Select(f => f.FakturyOnlineFlag).ToArray());

            var log = new Log();
            Import(rows, new ImportParams { RejestrId = 4 }, log);

            rows.ForEach(f => online.DbSession.Refresh(f));
            // The booked third invoice is not imported. The log is passed as the assertion message
            // so that a failure shows the import's own reasons.
            Assert.True(rows.Take(2).All(f => f.FakturyOnlineFlag == FakturyOnlineFlag.IMPORTED), string.Join("\n", log.Messages));
            // The dashed NIP 113-285-38-69 finds the existing DOSTAWCA. The unknown buyer is
            // created with its NIP as its acronym.
            Assert.Equal(new[] { "DOSTAWCA", "5252248481" }, rows.Take(2).Select(f => nexo.GetRVatByID(f.IdFk).Kontrahent.Akronim).ToArray());
            Assert.True(nexo.KontrahentExistByNip("5252248481").Exist);
            // The status may reach the service after the import returns, so it is polled for up to
            // 50 × 100 ms = 5 s.
            for (int i = 0; i < 50 && nowy.status != "1"; i++) Thread.Sleep(100);
            Assert.Equal("1", nowy.status);
        }

        /// <summary>
        /// A NIP already in nexo wins over a different name. nipType 10 gives the number itself as
        /// acronym. isPerson "1" with no NIP takes AkronimOsFizyczna. nipType 20 with no NIP takes
        /// the buyer's name.
        /// </summary>
        [Theory]
        [InlineData("1132853869", "0", "0", "Ktoś Inny", "DOSTAWCA")]
        [InlineData("80010112345", "10", "0", "Jan Kowalski", "80010112345")]
        [InlineData("", "0", "1", "Jan Kowalski", "OSOBA")]
        [InlineData("", "20", "0", "Dostawca sp. z o.o.", "Dostawca sp. z o.o.")]
        public void Buyer_IsFoundByNipPeselForeignIdOrAcronymOrCreated(string nip, string nipType, string isPerson, string name, string akronim)
        {
            OnlineClient();
            // A random local id keeps each theory row's invoice apart in the shared service.
            var id = Guid.NewGuid().ToString("N").Substring(0, 6);
            Invoice(id, 9, nip, nipType, isPerson, name);
            var creator = new FakturyOnlineCreator(klient, online, soap);
            creator.DownloadInvoices(new DateTime(2024, 3, 1));
            // Id_mob is the client's NIP followed by the local id.
            var f = creator.Faktury.Single(x => x.Id_mob == klient.NIP + id);

            Import(creator.Faktury, new ImportParams { RejestrId = 4, AkronimOsFizyczna = "OSOBA" });

            online.DbSession.Refresh(f);
            Assert.Equal(akronim, nexo.GetRVatByID(f.IdFk).Kontrahent.Akronim);
        }

        /// <summary>
        /// The import writes through the program's database (DbCore), which other tests' contexts
        /// open too: it is pointed at this test's one first.
        /// </summary>
        void Import(System.Collections.Generic.List<FakturyOnline> items, ImportParams importParams, Log log = null)
        {
            DbCore.Init(onlineDb);
            new InvoiceFkImporter(online, nexo, soap).ImportDocs(log, new ImportDocsParams { Items = items, ImportParams = importParams });
        }

        [Fact]
        public void CrmHelper_LinksTheClientToTheOfficeDatabaseAndReadsItsFaktobotParameters()
        {
            ContextApp.PROGRAM_TYP = ProgramFKTyp.InsertNexo2;
            // The office is the client whose company is the main database of the settings; the
            // program finds it when it opens its database.
            var biuro = new ContextApp();
            biuro.OpenDb(onlineDb);
            biuro.DbSession.Save(new Kontrahenci { OptimaLogin = "Firma1" });
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.FaktobotFkGlownaBaza, "Firma1", biuro.DbSession);
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.INSERT_NEXO_CONNECTION_STRING, "{\"Server\":\"localhost\",\"DbName\":\"Nexo_Firma1\",\"WinAuth\":true}", biuro.DbSession);
            var context = new ContextApp { MainAppForm = server.Context.MainAppForm };
            context.OpenDb(onlineDb);
            var knt = new Kontrahenci { OptimaLogin = "Klient", NIP = "1132853869", DefDokumentuAutoFaktury = "FS", FormaPlatnosciAutoFaktury = "Przelew" };
            context.DbSession.Save(knt);
            try
            {
                // The program signs in, then switches to the office's company through its dialog.
                LoginDialogs.SignInOnNextDialog("Firma1", "Szef", "robocze", d => d.FormClosed += (s, e) => LoginDialogs.SignInOnNextDialog("Firma1", "Szef", "robocze"));
                OkOnNextDialog<Common.CRM.View.Dialogs.ChooseOfficeClientDialog>();
                Assert.Equal("DOSTAWCA", knt.PowiazKlientaBiura(context));
                // The refresh makes the next assertion read the stored link rather than the
                // in-memory values.
                context.DbSession.Refresh(knt);
                Assert.Equal(("DOSTAWCA", "1"), (knt.BazaBiuraKod, knt.BazaBiuraID));

                LoginDialogs.SignInOnNextDialog("Firma1", "Szef", "robocze");
                OkOnNextDialog<Common.CRM.View.Dialogs.FaktobotClientConfigDialog>();
                Assert.Equal(("FS", "Przelew"), Common.CRM.View.Extensions.PobierzParamsFaktobot(knt, context));
            }
            finally
            {
                server.SignIn();
            }
        }

        /// <summary>
        /// The module with its ribbon and grid open to the test.
        /// </summary>
        class OnlineModule : Common.Konektor.View.Modules.FakturyOnlineModule
        {
            /// <summary>
            /// Only the first button with the caption is clicked.
            /// </summary>
            public void Click(string caption) => ribbon.Items.OfType<DevExpress.XtraBars.BarButtonItem>().First(i => i.Caption == caption).PerformClick();
            public DevExpress.XtraGrid.Views.Grid.GridView View => mainView;
            /// <summary>
            /// The check boxes are private fields of the base module read by reflection. Renaming
            /// nowyCheck or zaksiegowanyCheck fails only at run time.
            /// </summary>
            public void Check(string name, bool value) => ((DevExpress.XtraEditors.CheckEdit)typeof(Common.Konektor.View.Modules.FakturyOnlineModule).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this)).Checked = value;
        }

        /// <summary>
        /// The module's filter shows the new or the booked invoices by its check boxes' flag
        /// values; a booked invoice unlocked (in the service too) is imported again.
        /// </summary>
        [Fact]
        public void Module_FiltersNewAndBooked_AndABookedInvoiceUnlockedIsImportedAgain()
        {
            OnlineClient();
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.INSERT_NEXO_CONNECTION_STRING, "{\"Server\":\"localhost\",\"DbName\":\"Nexo_Firma1\",\"WinAuth\":true}", online.DbSession);
            online.MainAppForm = server.Context.MainAppForm;
            var miesiac = DateTime.Today.AddMonths(-1);
            var nowa = Invoice("8", 3, "1132853869", "0", "0", "Dostawca sp. z o.o.");
            var zaksiegowana = Invoice("9", 1, "1132853869", "0", "0", "Dostawca sp. z o.o.", "1");
            // The invoices are re-dated after they were added, so both fall in the previous month.
            nowa.issueDate = nowa.saleDate = new DateTime(miesiac.Year, miesiac.Month, 3);
            zaksiegowana.issueDate = zaksiegowana.saleDate = new DateTime(miesiac.Year, miesiac.Month, 5);
            var module = new OnlineModule { Context = online };
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                // On each tick this presses OK on the import dialog. It closes the progress dialog
                // only once its single button is enabled, and it closes message boxes.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    if (f is ImportFakturyOnlineDialog) LoginDialogs.All<Button>(f).Single(b => b.Text == "OK").PerformClick();
                    else if (f is Common.Core.View.Dialogs.ProgressWithLogDialog ? LoginDialogs.All<Button>(f).Single().Enabled : f.GetType().Name == "MessageBoxForm") f.Close();
            };
            using (answer)
            using (var host = new Form())
            {
                host.Controls.Add(module);
                module.CreateMenu("Faktury online");
                host.Show();
                LoginDialogs.SignInOnNextDialog("Firma1", "Szef", "robocze");
                module.Click("Zaloguj");
                answer.Start();
                // This sets both filter boxes and returns the service ids of the rows the grid
                // then shows.
                string[] Shown(bool nowy, bool zaksiegowany)
                {
                    module.Check("nowyCheck", nowy);
                    module.Check("zaksiegowanyCheck", zaksiegowany);
                    return Enumerable.Range(0, module.View.RowCount).Select(i => ((FakturyOnline)module.View.GetRow(i)).Id_mob).ToArray();
                }

                Assert.Equal(new[] { nowa.id }, Shown(true, false));
                Assert.Equal(new[] { zaksiegowana.id }, Shown(false, true));
                // Row 0 of the booked-only view is the booked invoice.
                var row = (FakturyOnline)module.View.GetRow(0);
                Assert.Equal((100m, 23m, 123m), (row.NettoRazem, row.VatRazem, row.BruttoRazem));

                module.View.FocusedRowHandle = 0;
                module.Click(Common.Konektor.Langs.Konektor.OdblokujFakture);
                // Unlocking sets the flag back to NOWY and the service's status to "0".
                Assert.Equal((FakturyOnlineFlag.NOWY, "0"), (row.FakturyOnlineFlag, zaksiegowana.status));
                module.Click("Zapisz do Nexo");

                Assert.Equal(FakturyOnlineFlag.IMPORTED, row.FakturyOnlineFlag);
                Assert.NotNull(nexo.GetRVatByID(row.IdFk));

                // A download with a later row focused lists the month's invoices again.
                Assert.Equal(2, Shown(true, true).Length);
                module.View.FocusedRowHandle = 1;
                module.Click(Common.Konektor.Langs.Konektor.PobierzFaktury);
                Assert.Equal(new[] { nowa.id, zaksiegowana.id }, Shown(true, true).OrderBy(id => id));
                // The module signed in on its own, so the fixture's session is opened again.
                server.SignIn();
            }
        }
    }
}
