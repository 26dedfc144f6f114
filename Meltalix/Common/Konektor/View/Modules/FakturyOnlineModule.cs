/*
 * Lists the sales invoices a client issued in an online panel, for the client matched to the
 * accounting program the user is logged into, and sends them on to that program. Opening the
 * module starts the login. LoginFK stores the program, then AfterLogin looks up the client into
 * loginKnt, shows the ribbon options and calls LoadSource, which downloads the chosen month and
 * binds what the database holds for that client and month. The grid is master-detail, with line
 * items in pozycjeVatView, and a filter string built from the status checkboxes and the month. The
 * ribbon handlers share the SOAP client created in CreateMenu; each save button fills importParams
 * from its dialog just before DoImport reads it, and printing and row clicks fetch invoice PDFs
 * into temporary files.
 */
using Common.Core.Interfaces;
using Common.Core.Items;
using Common.Core.View.Dialogs;
using Common.Core.View.Views;
using Common.Enums;
using Common.FK.Core;
using Common.Functions;
using Common.Konektor.Creators;
using Common.Konektor.Interfaces;
using Common.Konektor.ParamItems;
using Common.Konektor.View.Dialogs;
using Common.Konektor.Langs;
using Common.PDF;
using Common.UI;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Fk.InsertNexo.Dialogs;
using Meltalix.Business.ExternalApi;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB;
using Meltalix.DB.Model;
using Meltalix.Lang;
using Meltalix.Utils;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Common.Konektor.Interfaces;
using Meltalix.Business;

namespace Common.Konektor.View.Modules
{
    public class FakturyOnlineModule : BaseGridFkView
    {
        /// <summary>
        /// SOAP client shared by downloads, status resets, PDF fetches and the importer; it stays
        /// null until CreateMenu runs.
        /// </summary>
        private SOAPMeltalix soap = null;

        /// <summary>
        /// Ribbon group holding the module's buttons; it is hidden until a login, and then shown by
        /// EnableDisableControls(false).
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup g1;
        /// <summary>
        /// Written by the save handlers from their dialog right before DoImport reads it; it stays
        /// null until the first confirmed dialog.
        /// </summary>
        private ImportParams importParams = null;

        /// <summary>
        /// Context menu items built once by CreateMenuItems and added to the grid's popup menu
        /// again on every right click.
        /// </summary>
        private List<DXMenuItem> menuItems = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource fakturyOnlineBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView pozycjeVatView;
        private DevExpress.XtraGrid.Columns.GridColumn colIdPoz;
        private DevExpress.XtraGrid.Columns.GridColumn colNazwaTowaru;
        private DevExpress.XtraGrid.Columns.GridColumn colIlosc;
        private DevExpress.XtraGrid.Columns.GridColumn colJednMiary;
        private DevExpress.XtraGrid.Columns.GridColumn colCenaNetto;
        private DevExpress.XtraGrid.Columns.GridColumn colCenaZakupu;
        private DevExpress.XtraGrid.Columns.GridColumn colWartoscNetto;
        private DevExpress.XtraGrid.Columns.GridColumn colWartoscVat;
        private DevExpress.XtraGrid.Columns.GridColumn colStawkaVat;
        private DevExpress.XtraGrid.Columns.GridColumn colWartoscBrutto;
        private DevExpress.XtraGrid.Columns.GridColumn colPKWIU;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colKontrahenci;
        private DevExpress.XtraGrid.Columns.GridColumn colId_mob;
        private DevExpress.XtraGrid.Columns.GridColumn colTyp;
        private DevExpress.XtraGrid.Columns.GridColumn colNumer;
        private DevExpress.XtraGrid.Columns.GridColumn colDataWystawienia;
        private DevExpress.XtraGrid.Columns.GridColumn colDataSprzedazy;
        private DevExpress.XtraGrid.Columns.GridColumn colTerminPlatnosci;
        private DevExpress.XtraGrid.Columns.GridColumn colMetodaPlatnosci;
        private DevExpress.XtraGrid.Columns.GridColumn colMiejsceWystawienia;
        private DevExpress.XtraGrid.Columns.GridColumn colDaneKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colUlicaKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colNrDomuKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colNrLokaluKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colMiejscowoscKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colKodPocztowyKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colPocztaKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colNIPKnt;
        private DevExpress.XtraGrid.Columns.GridColumn colNettoRazem;
        private DevExpress.XtraGrid.Columns.GridColumn colVatRazem;
        private DevExpress.XtraGrid.Columns.GridColumn colBruttoRazem;
        private DevExpress.XtraGrid.Columns.GridColumn colZaplacono;
        private DevExpress.XtraGrid.Columns.GridColumn colNotatki;
        private DevExpress.XtraGrid.Columns.GridColumn colZatwierdzona;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.LookUpEdit firmyEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraBars.BarStaticItem loginLabel;
        private DevExpress.XtraEditors.CheckEdit zaksiegowanyCheck;
        private DevExpress.XtraEditors.CheckEdit nowyCheck;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Month picker. Its FirstMonthDay and LastMonthDay bound both the database query in
        /// LoadFromDb and the date clause in FilterGrid, and its DateTime is the month passed to
        /// the download.
        /// </summary>
        private Common.Types.MonthYearEdit okresEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;

        /// <summary>
        /// Builds the designer layout, then sets defaults before any login happens.
        /// </summary>
        public FakturyOnlineModule()
        {
            this.InitializeComponent();

            this.view_version = 3;
            // The period defaults to the previous month.
            this.okresEdit.DateTime = DateTime.Today.AddMonths(-1);

            if (ContextApp.PROGRAM_TYP == ProgramFKTyp.Optima)
            {
                this.HelpUrl = "https://help.example/wiedza/pobieranie-faktur-klienta-z-panelu-online-do-comarch-erp-optima/";
            }
        }

        /// <summary>
        /// Builds the ribbon group with the fetch, save, unlock and print buttons, and wires the
        /// save button to the handler for the current program type.
        /// </summary>
        public override void CreateMenu(string module_name)
        {
            CreateMenuItems();

            g1 = this.CreateGroup(Langs.Konektor.Opcje);
            g1.Visible = false;

            // The fetch button just reruns LoadSource for the current client and month.
            this.CreateButtonItem(Langs.Konektor.PobierzFaktury, g1, 45, GetInvoices_ItemClick, false);

            // For program types with no import target, the button stays with no caption, no image
            // and no click handler.
            var b2 = this.CreateButtonItem("", g1, 13);

            var c2 = "";
            var idimg = 0;

            // Each case with an import target opens its own options dialog, but all of them end in
            // DoImport with that dialog's ImportParams.
            switch (ContextApp.PROGRAM_TYP)
            {
                case ProgramFKTyp.MojeBiuro:
                default:
                    break;
                case ProgramFKTyp.Optima:
                case ProgramFKTyp.Enova:
                    c2 = Langs.Konektor.DodajDoFk;
                    idimg = 13;
                    b2.ItemClick += this.SaveToFk_ItemClick;
                    break;
                case ProgramFKTyp.Insert:
                    c2 = Langs.Konektor.ZapiszDoInsert;
                    idimg = 13;
                    b2.ItemClick += this.SaveToInsert_ItemClick;
                    break;
                case ProgramFKTyp.InsertNexo:
                case ProgramFKTyp.InsertNexo2:
                    c2 = "Zapisz do Nexo";
                    idimg = 13;
                    b2.ItemClick += this.SaveToNexo_ItemClick;
                    break;
            }

            b2.Caption = c2;
            b2.LargeImageIndex = idimg;
            b2.ImageIndex = idimg;

            // The SOAP client is created here, so every handler that calls the service depends on
            // CreateMenu having run first.
            soap = new SOAPMeltalix();

            // Unlock acts only on the booked or approved rows among those checked; print merges
            // the PDFs of all checked rows.
            this.CreateButtonItem(Langs.Konektor.OdblokujFakture, g1, 61, this.OdblokujFakture_ItemClick, false);
            this.CreateButtonItem("Drukuj zaznaczone", g1, 87, this.DrukujFaktury_ItemClick, false);

            // The module's own group is created before the base class builds the rest of the menu.
            base.CreateMenu(module_name);
        }

        /// <summary>
        /// The delete item carries the "usun" tag, which MainView_PopupMenuShowing uses to find it
        /// and set its enabled state.
        /// </summary>
        private void CreateMenuItems()
        {
            this.menuItems = new List<DXMenuItem>
            {
                new DXMenuItem("Usuń", new EventHandler(this.UsunFaktureOnlineMenuItem_Click))
                {
                    Tag = "usun"
                }
            };
        }

        /// <summary>
        /// Deletes the focused invoice locally and tries to unlock it in the online panel.
        /// </summary>
        private void UsunFaktureOnlineMenuItem_Click(object sender, EventArgs e)
        {
            // The focused row is used, and MainView_PopupMenuShowing moves the focus to the
            // right-clicked row before the menu opens.
            var faktura = this.GetSelectedFaktura();

            if (faktura == null)
                return;

            // Booked invoices are never deleted here. The context menu also disables the item for
            // them, but this check holds even if the handler is reached another way.
            if (faktura.FakturyOnlineFlag == FakturyOnlineFlag.ZAKSIEGOWANY)
                //ne usuwamy zaksięgowanej
                return;

            try
            {
                this.Context.ShowWaiter("Usuwanie zapisów", "Proszę czekać", this);

                // The session key is fetched before the transaction opens; if that call throws,
                // the catch block reports it and nothing is deleted.
                var skey = this.soap.GetSessionKey();

                using (var tra = this.Context.DbSession.BeginTransaction())
                {
                    // The panel unlock runs with showExc false, so a failed status reset online is
                    // ignored and the local delete still goes ahead in the same transaction.
                    this.OdblokujFvatPanel(skey, faktura, false);

                    // Line items are deleted before their parent invoice inside one transaction,
                    // so a failure leaves both in place.
                    faktura.PozycjeVatOnline.ToList().ForEach(a => this.Context.DbSession.Delete(a));
                    this.Context.DbSession.Delete(faktura);
                    tra.Commit();

                    // The row is taken out of the binding source only after the commit, so the
                    // grid never drops a row that still exists in the database.
                    fakturyOnlineBindingSource.Remove(faktura);
                    this.mainView.RefreshData();
                }
                                
                this.Context.CloseWaiter();
            }
            catch (Exception ex)
            {
                this.Context.CloseWaiter();
                this.Context.AddLogEx("Błąd usuwania", ex);
                CommonDialogs.MessageBoxError(ex);
            }
        }

        public override void AfterLoad()
        {
            base.AfterLoad();

            // Opening the module starts the login to the accounting program straight away.
            this.loginItem.PerformClick();
        }

        /// <summary>
        /// Reads the handles of the checked rows and skips any row that is not a FakturyOnline, so
        /// with nothing selected the result is an empty list, not null.
        /// </summary>
        private List<FakturyOnline> GetSelectedFaktury()
        {
            var items = new List<FakturyOnline>();

            foreach (var i in this.mainView.GetSelectedRows())
            {
                var o = this.mainView.GetRow(i) as FakturyOnline;

                if (o != null)
                    items.Add(o);
            }

            return items;
        }

        /// <summary>
        /// Returns null when no row is focused or when the focused row is not an invoice.
        /// </summary>
        private FakturyOnline GetSelectedFaktura()
        {
            return this.mainView.GetFocusedRow() as FakturyOnline;
        }


        /// <summary>
        /// A cancelled dialog returns early and leaves importParams and the grid unchanged.
        /// </summary>
        private void SaveToFk_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The dialog is opened for sales transactions with the currently logged-in program.
            var imp = new ImportWebDialog(TypTransakcji.SPRZEDAZ, this.program);
            if (imp.ShowDialog() != DialogResult.OK)
                return;

            this.importParams = imp.ImportParams;
            this.DoImport();
        }

        private void OdblokujFakture_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only booked or approved invoices are unlocked. Other selected rows are silently
            // skipped.
            var items = this.GetSelectedFaktury()
                .Where(a => a.FakturyOnlineFlag == FakturyOnlineFlag.ZAKSIEGOWANY || a.FakturyOnlineFlag == FakturyOnlineFlag.ZATWIERDZONY)
                .ToList();

            if (items.Count == 0)
                return;

            // One session key is fetched for the whole batch and shared by every unlock call.
            var skey = this.soap.GetSessionKey();

            this.Context.ShowWaiter(Langs.Konektor.TrwaOdblokowywanieFaktur, "Proszę czekać", null);

            try
            {
                // Each invoice is unlocked in its own transaction. If one throws, the loop stops,
                // but the invoices already processed stay committed as NOWY.
                foreach (var item in items)
                {
                    this.OdblokujJedna(item, skey);
                }

                this.Context.CloseWaiter();
            }
            catch(Exception ex)
            {
                this.Context.CloseWaiter();
                CommonDialogs.MessageBoxError(ex);
            }

            
        }

        /// <summary>
        /// Resets a single invoice to NOWY both online and in the database.
        /// </summary>
        private void OdblokujJedna(FakturyOnline f, string sessionKey)
        {
            //odblokuj
            using (var tra = this.Context.DbSession.BeginTransaction())
            {
                // The online status is reset before the local flag changes. With showExc left
                // true, a panel error throws before the commit, so the local state is not changed.
                OdblokujFvatPanel(sessionKey, f);
                f.FakturyOnlineFlag = FakturyOnlineFlag.NOWY;
                this.Context.DbSession.Update(f);

                tra.Commit();
            }

            this.mainView.RefreshData();
        }

        /// <summary>
        /// The options dialog is told whether any rows are checked, because DoImport later chooses
        /// between all loaded rows and only the checked ones.
        /// </summary>
        private void SaveToInsert_ItemClick(object sender, ItemClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            var selectedRows = this.mainView.GetSelectedRows();

            var imp = new ImportInsertOptionsDlg(this.program as Fk.Insert.InsertClass, selectedRows.Length > 0)
            {
                Context = this.Context
            };

            var dr = imp.ShowDialog();
            if (dr != DialogResult.OK)
                return;

            this.importParams = imp.ImportParams;
            this.DoImport();
        }

        /// <summary>
        /// Same flow as the other save handlers, with the import dialog used by the two program
        /// types that share it.
        /// </summary>
        private void SaveToNexo_ItemClick(object sender, ItemClickEventArgs e)
        {
            var imp = new ImportFakturyOnlineDialog(this.program);
            if (imp.ShowDialog() != DialogResult.OK)
                return;

            this.importParams = imp.ImportParams;
            this.DoImport();
        }

        private void GetInvoices_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.LoadSource();
        }

        /// <summary>
        /// A base reload also refreshes the invoice list for the current client and month.
        /// </summary>
        protected override void ReLoadData()
        {
            base.ReLoadData();

            this.LoadSource();
        }

        /// <summary>
        /// Downloads the month's invoices and corrections for the logged-in client, then lists what
        /// the database holds for that month.
        /// </summary>
        private void LoadSource()
        {
            // The list is cleared first, so a missing client leaves an empty grid rather than the
            // previous client's invoices.
            this.fakturyOnlineBindingSource.Clear();

            // loginKnt is set by AfterLogin. It is null before any login and when no active client
            // matched.
            var kontrahent = this.loginKnt;

            if (kontrahent == null)
            {
                CommonDialogs.MessageBoxInfo(string.Format(MainLang.customer_name_no_database, this.program.Firma.Nazwa));
                return;
            }

            // The grid filter is applied before the download, so the new data shows up already
            // filtered.
            this.FilterGrid();

            this.Context.ShowWaiter(Langs.Konektor.TrwaPobieranieDokumentow, "Proszę czekać", null);

            // Invoices and corrections are downloaded separately, each by its own creator, for the
            // chosen month.
            var lst = new List<IFakturaOnlineCreator>()
                {
                    new FakturyOnlineCreator(kontrahent, this.Context, this.soap),
                    new FakturyKorektyOnlineCreator(kontrahent, this.Context, this.soap)
                };

            try
            {
                // A download failure is only reported. The invoices already stored in the database
                // are still loaded and shown.
                foreach (var item in lst)
                {
                    // Both creators get the same SOAP client and the month picked in okresEdit. A
                    // throw in the first one jumps to the catch, so the second is skipped.
                    item.DownloadInvoices(this.okresEdit.DateTime);
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }

            // The grid always shows the database contents rather than the downloaded data
            // directly, so invoices stored earlier for this month still appear when the download
            // failed.
            var l = this.LoadFromDb(kontrahent);

            l.RefreshEntityList(this.Context.DbSession);

            // A "no documents" message appears only when the database has nothing for this client
            // and month, whatever the download did.
            if (l.Count == 0)
            {
                CommonDialogs.MessageBoxInfo(string.Format(MainLang.customer_no_doc, kontrahent.OptimaLogin));
            }

            // Replacing DataSource binds the new list in place of the one cleared at the start.
            this.fakturyOnlineBindingSource.DataSource = l;

            this.Context.CloseWaiter();
        }


        private void DrukujFaktury_ItemClick(object sender, ItemClickEventArgs e)
        {
            var items = this.GetSelectedFaktury();

            if (items.Count == 0)
                return;

            // All selected PDFs are merged into one temporary file, so they go to the printer as a
            // single job.
            string tf = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.pdf");
            try
            {
                this.Context.ShowWaiter("Pobieranie dokumentów do druku", "Proszę czekać", null);

                var lst = new List<string>();
                foreach (var f in items)
                {
                    // Each PDF goes into its own temporary file. A failure on any invoice jumps to
                    // the catch, and nothing is printed.
                    var pdfFile = this.GetOneFile(f);
                    lst.Add(pdfFile);
                }

                // The files are passed to the merge in the order of the selected rows.
                PdfMerger.Merge(lst, tf);
                var phlp = new PrintHelper();
                phlp.MultiPrint(new string[] { tf });

                // The temporary files are deleted only after printing succeeds.
                lst.ForEach(x => File.Delete(x));
                File.Delete(tf);

                this.Context.CloseWaiter();
            }
            catch(Exception ex)
            {
                this.Context.CloseWaiter();
                CommonDialogs.MessageBoxError(ex);
            }
        }

        /// <summary>
        /// Resets one invoice's status in the online panel by its Id_mob. With showExc true, as in
        /// OdblokujJedna, a service error is rethrown, so the caller's transaction is not
        /// committed; with false, as in the delete handler, it is swallowed.
        /// </summary>
        private void OdblokujFvatPanel(string sessionKey, FakturyOnline f, bool showExc = true)
        {
            try
            {
                // The status "0" is passed by ref, and the service may write back into it.
                string st = "0";
                this.soap.Service.setInvoiceStatus(sessionKey, ContextApp.API_KEY, f.Id_mob, ref st);
            }
            catch (Exception ex)
            {
                if (showExc)
                    throw ex;
            }
        }

        /// <summary>
        /// Imports either all loaded invoices or only the selected ones into the accounting
        /// program, using the parameters from the last dialog.
        /// </summary>
        private void DoImport()
        {
            // The progress dialog caption is built from the description attribute of the current
            // program type.
            var pdesc = "Import dokumentów do " + Tools.DescriptionAttr(ContextApp.PROGRAM_TYP);

            // The importer gets the same SOAP client as the rest of the module.
            var imphlp = new InvoiceFkImporter(this.Context, this.program, this.soap);

            // RodzajZanzacznia 0 takes every invoice in the binding source's list, including rows
            // the grid filter hides; any other value takes only the checked rows.
            var plist = new ImportDocsParams()
            {
                Items = this.importParams.RodzajZanzacznia == 0 ? fakturyOnlineBindingSource.List.Cast<FakturyOnline>().ToList() : this.GetSelectedFaktury(),
                ImportParams = this.importParams
            };

            // The dialog runs ImportDocs with plist and closes itself when done; the using block
            // then disposes it.
            var dlg = new ProgressWithLogDialog(pdesc, imphlp.ImportDocs, plist)
            {
                AutoClose = true
            };

            using (dlg)
            {
                dlg.ShowDialog();
            }

            // Every loaded invoice is re-read after the import dialog closes, because the import
            // may change statuses in the database.
            foreach (FakturyOnline fk in fakturyOnlineBindingSource.List)
            {
                this.Context.DbSession.Refresh(fk);
            }

            // The grid repaints from the objects refreshed just above.
            this.mainGrid.RefreshDataSource();
        }

        /// <summary>
        /// The base login runs first. A null result from LoginFkWithModules means no program is
        /// open, so nothing else changes.
        /// </summary>
        protected override void LoginFK()
        {
            base.LoginFK();

            var lr = LoginFkCore.LoginFkWithModules(new Common.FK.Core.LoginParams(this.Context, false, true)
            {
                HelpUrl = "https://help.example/wiedza/pobieranie-faktur-klienta-z-panelu-online/"
            });

            if (lr == null)
                return;

            this.program = lr.ProgramFK;

            // AfterLogin needs this.program to be set, because it reads the company name from it.
            this.AfterLogin();
            this.LoginFkSuccess();
        }

        private void AfterLogin()
        {
            // The client is matched by OptimaLogin against the program's company name. If no
            // active client matches, loginKnt is null and LoadSource shows a message instead of
            // loading.
            loginKnt = this.Context.DbSession.Query<Kontrahenci>().Where(q => q.Aktywny && q.OptimaLogin.Equals(this.program.Firma.NazwaProgramFK)).FirstOrDefault();
            // The status bar shows the program's company name even when no client matched.
            this.loginLabel.Caption = $"{MainLang.ZalogowanoDoKlienta}: [{this.program.Firma.NazwaProgramFK}]";

            // Passing false makes the options group visible, because EnableDisableControls shows
            // g1 when enable is false.
            this.EnableDisableControls(false);
            // The list loads right after the lookup, so a failed match ends in LoadSource's
            // message about the missing client.
            this.LoadSource();
        }

        protected override void EnableDisableControls(bool enable)
        {
            base.EnableDisableControls(enable);

            // Visibility is the inverse of enable: the options appear once the user is logged in.
            if (this.g1 != null)
                this.g1.Visible = !enable;
        }

        /// <summary>
        /// On logout, the program is released and the controls are reset only when a program was
        /// open.
        /// </summary>
        protected override void LogoutFk()
        {
            base.LogoutFk();

            // Logging out of the program runs only when one is open. The grid is cleared either
            // way.
            if (this.program != null)
            {
                this.program.Wyloguj();
                this.program = null;
                // Passing true hides the options group again.
                this.EnableDisableControls(true);
            }

            // The status bar returns to the login prompt.
            this.loginLabel.Caption = MainLang.ZalogujDoProgramuFk;

            this.fakturyOnlineBindingSource.Clear();
        }

        /// <summary>
        /// Opens the company change dialog for the current program; a cancelled dialog reloads
        /// nothing.
        /// </summary>
        protected override void ChangeFirm()
        {
            base.ChangeFirm();

            var imp = new Common.FK.Core.Dialogs.ChangeFirmDialog(this.program)
            {
                Context = this.Context
            };

            // After a successful company change, the client lookup and the invoice list are
            // rebuilt for the new company.
            if (imp.ShowDialog() == DialogResult.OK)
            {
                this.AfterLogin();
                return;
            }
        }
        
        /// <summary>
        /// Returns client k's invoices whose sale date falls inside the picked month, read straight
        /// from the database.
        /// </summary>
        private List<FakturyOnline> LoadFromDb(Kontrahenci k)
        {
            // Both bounds are inclusive, matching the date clause in FilterGrid.
            return this.Context.DbSession.Query<FakturyOnline>().Where(q => q.Kontrahenci.ID == k.ID
                && q.DataSprzedazy >= this.okresEdit.FirstMonthDay && q.DataSprzedazy <= this.okresEdit.LastMonthDay).ToList();
        }

        /// <summary>
        /// Wired to EditValueChanged of both status checkboxes and of firmyEdit, so any change
        /// refilters the grid at once.
        /// </summary>
        private void FiltrEdit_Click(object sender, EventArgs e)
        {
            this.Context.ShowWaiter(Langs.Konektor.FiltowanieZawartosci, "Proszę czekać", null);

            this.FilterGrid();

            this.Context.CloseWaiter();
        }

        private void FilterGrid()
        {
            // The checkbox Tags ("0" for Nowy, "1" for Zaksięgowany) are the FakturyOnlineFlag
            // values being filtered on. With both checked the filter is "([FakturyOnlineFlag] = 0
            // OR [FakturyOnlineFlag] = 1) AND ([DataSprzedazy]>= '…' AND …)". With none checked,
            // only the date part remains.
            var ch = new List<CheckEdit>() { this.nowyCheck, this.zaksiegowanyCheck }.Where(q => q.Checked);
            // The Tags "0" and "1" become the integers written into the filter.
            var flags = ch.Select(q => Convert.ToInt32(q.Tag)).ToList();

            var s = flags.Count > 0 ? "(" : string.Empty;

            // With only Zaksięgowany checked, flags is [1], and the loop writes
            // "[FakturyOnlineFlag] = 1" with no OR, which is then wrapped in parentheses below.
            for (var i = 0; i < flags.Count; i++)
            {
                s += $"[FakturyOnlineFlag] = {flags[i]}";

                if (i < flags.Count - 1)
                {
                    s += " OR ";
                }
            }

            if (flags.Count > 0)
            {
                s += ")";
            }

            var from = okresEdit.FirstMonthDay;
            var to = okresEdit.LastMonthDay;

            // The date clause is added only when both month bounds are set. The dates are written
            // with the current culture's ToString.
            if (to != DateTime.MinValue && from != DateTime.MinValue)
            {
                if (s.Length > 0)
                    s += " AND ";
                s += $"([DataSprzedazy]>= '{from.ToString()}' AND [DataSprzedazy]<='{to.ToString()}')";
            }

            // An empty string clears the view filter, which happens when no checkbox is checked
            // and a month bound is unset.
            this.mainView.ActiveFilterString = s;
        }

        private void OnlineView_MasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
        {
            // An invoice with no line items shows no expand button.
            var curFaktura = (FakturyOnline)this.mainView.GetRow(e.RowHandle);
            e.IsEmpty = curFaktura.PozycjeVatOnline.Count == 0;
        }

        private void OnlineView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            // Each invoice has exactly one detail relation: its line items.
            e.RelationCount = 1;
        }

        private void OnlineView_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            // The name must match the RelationName of the grid level node, so that pozycjeVatView
            // is used for the child rows.
            e.RelationName = "PozycjeVatOnlines";
        }

        /// <summary>
        /// The line items are copied into a list, which the detail view binds to.
        /// </summary>
        private void OnlineView_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            var curFaktura = (FakturyOnline)this.mainView.GetRow(e.RowHandle);
            e.ChildList = curFaktura.PozycjeVatOnline.ToList();
        }


        /// <summary>
        /// Clears the main view's active filter, including the one set by FilterGrid.
        /// </summary>
        private void SimpleButton1_Click(object sender, EventArgs e)
        {
            this.mainView.ActiveFilterCriteria = null;
        }

        private void OnlineView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // The focused row is painted gray in every cell, matching the FocusedRow appearance.
            if (e.RowHandle == view.FocusedRowHandle)
            {
                e.Appearance.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// On a row click, downloads the focused invoice's PDF and opens it in a modal viewer.
        /// </summary>
        protected override void RowClick()
        {
            try
            {
                base.RowClick();

                this.Context.ShowWaiter(Langs.Konektor.PobieranieDokumentu, "Proszę czekać", null);

                var f = this.mainView.GetFocusedRow() as FakturyOnline;
                var s = this.GetOneFile(f);

                var pv = new PdfViewDialog(s);

                // The waiter is closed before the viewer opens, so it does not stay over the modal
                // dialog.
                this.Context.CloseWaiter();

                pv.ShowDialog();

                // The temporary PDF is removed only after the viewer is closed, because the viewer
                // reads it while open.
                if (File.Exists(s))
                    File.Delete(s);
            }
            catch (Exception ex)
            {
                this.Context.CloseWaiter();
                CommonDialogs.MessageBoxError(ex);
            }
        }

        /// <summary>
        /// Downloads one invoice PDF into a temporary file. The caller is responsible for deleting
        /// it.
        /// </summary>
        private string GetOneFile(FakturyOnline f)
        {
            // Each call fetches a fresh session key and asks the service for the invoice by its
            // Id_mob.
            var s = this.soap.Service.getInvoicePdfById(this.soap.GetSessionKey(), ContextApp.API_KEY, f.Id_mob, out string msg);

            string tf = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.pdf");
            // The service returns the PDF as Base64, which is decoded into a new temporary file
            // with a unique name for each call.
            File.WriteAllBytes(tf, Convert.FromBase64String(s));

            return tf;
        }

        /// <summary>
        /// Only display text changes here. Cell values stay as bound, so sorting and filtering
        /// still use the raw values.
        /// </summary>
        private void MainView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Negative handles are not data rows, so there is no invoice to read from them.
            if (e.RowHandle < 0)
                return;

            var fv = this.mainView.GetRow(e.RowHandle) as FakturyOnline;

            if (fv == null)
                return;

            if (e.Column == colStatus)
            {
                // Status and payment method are stored as enum values and shown through their
                // description attributes; a null value shows as empty text.
                e.DisplayText = e.CellValue != null ? Tools.DescriptionAttr((FakturyOnlineFlag)e.CellValue) : string.Empty;
                return;
            }

            if (e.Column == colMetodaPlatnosci)
            {
                e.DisplayText = e.CellValue != null ? Tools.DescriptionAttr((MetodaPlatnosciFvatOnline)e.CellValue) : string.Empty;
                return;
            }

            if (e.Column == colDaneKnt)
            {
                // The two-line text relies on the memo editor and RowAutoHeight on the main view.
                e.DisplayText = fv.NazwaKnt + "\nNIP: " + fv.NIPKnt;
                return;
            }

            if (e.Column == colNettoRazem)
            {
                // Totals are shown with the invoice currency, or PLN when none is set.
                e.DisplayText = $"{e.CellValue} {(!string.IsNullOrEmpty(fv.Waluta) ? fv.Waluta : "PLN")}";
                return;
            }

            if (e.Column == colVatRazem)
            {
                e.DisplayText = $"{e.CellValue} {(!string.IsNullOrEmpty(fv.Waluta) ? fv.Waluta : "PLN")}";
                return;
            }

            if (e.Column == colBruttoRazem)
            {
                e.DisplayText = $"{e.CellValue} {(!string.IsNullOrEmpty(fv.Waluta) ? fv.Waluta : "PLN")}";
                return;
            }
        }

        /// <summary>
        /// The menu is filled only for clicks on a data row.
        /// </summary>
        private void MainView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (!e.HitInfo.InRow)
                return;

            (sender as GridView).FocusedRowHandle = e.HitInfo.RowHandle;

            // The row was focused just above, so the delete handler, which reads the focused row,
            // acts on the invoice that was right-clicked.
            var faktura = (FakturyOnline)this.mainView.GetRow(e.HitInfo.RowHandle);
            if (faktura == null)
                return;

            if (e.Menu == null)
                return;

            // The invoice is re-read from the database first, so the Delete item's enabled state
            // reflects the current status and not the one loaded with the list.
            this.Context.DbSession.Refresh(faktura);

            for (int i = 0; i < this.menuItems.Count; i++)
            {
                // The "usun" tag identifies the delete item, so captions can change without
                // breaking this check.
                if (this.menuItems[i].Tag?.ToString() == "usun")
                {
                    // Delete is enabled only for NOWY and ZATWIERDZONY invoices. Booked ones and
                    // any other status stay non-deletable.
                    this.menuItems[i].Enabled = faktura.FakturyOnlineFlag == FakturyOnlineFlag.NOWY || faktura.FakturyOnlineFlag == FakturyOnlineFlag.ZATWIERDZONY;
                }

                // The same item objects are added on every popup, with the delete item's state set
                // just above.
                e.Menu.Items.Add(this.menuItems[i]);
            }
        }

        /// <summary>
        /// Declares the user32 PostMessage function, which posts a message to a window handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Formats the detail rows: amounts get the parent invoice's currency, and the VAT rate
        /// shows its description.
        /// </summary>
        private void PozycjeVatView_CustomDrawCell_1(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0)
                return;

            var pv = (sender as GridView).GetRow(e.RowHandle) as PozycjeVatOnline;
            if (pv == null)
                return;

            // A line item with no loaded parent invoice is re-read from the session, so its
            // currency can be shown.
            if (pv.FakturaOnline == null)
            {
                this.Context.DbSession.Refresh(pv);
            }

            // The currency falls back to PLN when the parent invoice or its currency is missing.
            var waluta = pv.FakturaOnline == null || string.IsNullOrEmpty(pv.FakturaOnline.Waluta) ? "PLN" : pv.FakturaOnline.Waluta;

            // Columns are matched by Name here, while the main view's handler compares column
            // objects.
            if (e.Column.Name == colStawkaVat.Name)
            {
                e.DisplayText = Tools.DescriptionAttr((StawkaVatSymbol)e.CellValue);
                return;
            }

            if (e.Column.Name == colCenaNetto.Name)
            {
                e.DisplayText = $"{e.CellValue} {waluta}";
                return;
            }

            if (e.Column.Name == colWartoscVat.Name)
            {
                e.DisplayText = $"{e.CellValue} {waluta}";
                return;
            }

            if (e.Column.Name == colWartoscBrutto.Name)
            {
                e.DisplayText = $"{e.CellValue} {waluta}";
                return;
            }

            if (e.Column.Name == colCenaZakupu.Name)
            {
                e.DisplayText = $"{e.CellValue} {waluta}";
                return;
            }

            if (e.Column.Name == colWartoscNetto.Name)
            {
                e.DisplayText = $"{e.CellValue} {waluta}";
                return;
            }

        }

        /// <summary>
        /// Disposes the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The binding source is typed to FakturyOnline, and one level node ties
        /// the relation name "PozycjeVatOnlines" to pozycjeVatView. Rows are picked with
        /// checkboxes, and the master-detail, drawing and popup events are wired here. The checkbox
        /// Tags "0" and "1" feed FilterGrid. The firmyEdit layout item is set never to show, yet
        /// its value change is still wired to filtering.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FakturyOnlineModule));
            this.pozycjeVatView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIdPoz = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNazwaTowaru = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIlosc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colJednMiary = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCenaNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCenaZakupu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWartoscNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWartoscVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStawkaVat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWartoscBrutto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPKWIU = new DevExpress.XtraGrid.Columns.GridColumn();
            this.fakturyOnlineBindingSource = new System.Windows.Forms.BindingSource();
            this.colKontrahenci = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colId_mob = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTyp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataWystawienia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataSprzedazy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTerminPlatnosci = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMetodaPlatnosci = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMiejsceWystawienia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDaneKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colUlicaKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNrDomuKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNrLokaluKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMiejscowoscKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKodPocztowyKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPocztaKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNIPKnt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNettoRazem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVatRazem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBruttoRazem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZaplacono = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotatki = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZatwierdzona = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.okresEdit = new Common.Types.MonthYearEdit();
            this.zaksiegowanyCheck = new DevExpress.XtraEditors.CheckEdit();
            this.nowyCheck = new DevExpress.XtraEditors.CheckEdit();
            this.firmyEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.loginLabel = new DevExpress.XtraBars.BarStaticItem();
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeVatView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fakturyOnlineBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.okresEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okresEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zaksiegowanyCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nowyCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firmyEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.SuspendLayout();
            this.mainGrid.DataSource = this.fakturyOnlineBindingSource;
            gridLevelNode1.LevelTemplate = this.pozycjeVatView;
            gridLevelNode1.RelationName = "PozycjeVatOnlines";
            this.mainGrid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.mainGrid.Location = new System.Drawing.Point(16, 42);
            this.mainGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.mainGrid.Size = new System.Drawing.Size(1235, 459);
            this.mainGrid.TabIndex = 0;
            this.mainGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.pozycjeVatView});
            this.mainView.Appearance.FocusedRow.BackColor = System.Drawing.Color.LightGray;
            this.mainView.Appearance.FooterPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.mainView.Appearance.FooterPanel.Options.UseFont = true;
            this.mainView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.mainView.Appearance.HeaderPanel.Options.UseFont = true;
            this.mainView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.mainView.Appearance.Row.Options.UseFont = true;
            this.mainView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colKontrahenci,
            this.colId_mob,
            this.colTyp,
            this.colNumer,
            this.colDataWystawienia,
            this.colDataSprzedazy,
            this.colTerminPlatnosci,
            this.colMetodaPlatnosci,
            this.colMiejsceWystawienia,
            this.colDaneKnt,
            this.colUlicaKnt,
            this.colNrDomuKnt,
            this.colNrLokaluKnt,
            this.colMiejscowoscKnt,
            this.colKodPocztowyKnt,
            this.colPocztaKnt,
            this.colNIPKnt,
            this.colNettoRazem,
            this.colVatRazem,
            this.colBruttoRazem,
            this.colZaplacono,
            this.colNotatki,
            this.colZatwierdzona,
            this.colStatus});
            this.mainView.OptionsFind.AlwaysVisible = true;
            this.mainView.OptionsSelection.CheckBoxSelectorColumnWidth = 40;
            this.mainView.OptionsSelection.MultiSelect = true;
            this.mainView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.mainView.OptionsView.RowAutoHeight = true;
            this.mainView.OptionsView.ShowAutoFilterRow = true;
            this.mainView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.mainView.OptionsView.ShowGroupPanel = false;
            this.mainView.OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Panel;
            this.mainView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.MainView_CustomDrawCell);
            this.mainView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnlineView_RowCellStyle);
            this.mainView.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.OnlineView_MasterRowEmpty);
            this.mainView.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.OnlineView_MasterRowGetChildList);
            this.mainView.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.OnlineView_MasterRowGetRelationName);
            this.mainView.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.OnlineView_MasterRowGetRelationCount);
            this.mainView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.MainView_PopupMenuShowing);
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Nunito SemiBold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.CaptionImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("groupControl1.CaptionImageOptions.Image")));
            this.groupControl1.Controls.Add(this.layoutControl2);
            this.groupControl1.Location = new System.Drawing.Point(16, 522);
            this.groupControl1.Size = new System.Drawing.Size(1235, 109);
            this.groupControl1.TabIndex = 2;
            this.ribbonStatusBar.ItemLinks.Add(this.loginLabel);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 848);
            this.ribbonStatusBar.Size = new System.Drawing.Size(1267, 37);
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.loginLabel});
            this.ribbon.MaxItemId = 2;
            this.ribbon.Size = new System.Drawing.Size(1267, 201);
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.pozycjeVatView.Appearance.HeaderPanel.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.pozycjeVatView.Appearance.HeaderPanel.Options.UseFont = true;
            this.pozycjeVatView.Appearance.Row.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.pozycjeVatView.Appearance.Row.Options.UseFont = true;
            this.pozycjeVatView.Appearance.ViewCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.pozycjeVatView.Appearance.ViewCaption.Options.UseFont = true;
            this.pozycjeVatView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIdPoz,
            this.colNazwaTowaru,
            this.colIlosc,
            this.colJednMiary,
            this.colCenaNetto,
            this.colCenaZakupu,
            this.colWartoscNetto,
            this.colWartoscVat,
            this.colStawkaVat,
            this.colWartoscBrutto,
            this.colPKWIU});
            this.pozycjeVatView.GridControl = this.mainGrid;
            this.pozycjeVatView.LevelIndent = 0;
            this.pozycjeVatView.Name = "pozycjeVatView";
            this.pozycjeVatView.OptionsView.ShowGroupPanel = false;
            this.pozycjeVatView.ViewCaption = "Pozycje faktury";
            this.pozycjeVatView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.PozycjeVatView_CustomDrawCell_1);
            this.colIdPoz.Caption = "ID";
            this.colIdPoz.FieldName = "ID";
            this.colIdPoz.Name = "colIdPoz";
            this.colIdPoz.OptionsColumn.AllowEdit = false;
            this.colIdPoz.OptionsColumn.ReadOnly = true;
            this.colNazwaTowaru.Caption = "Nazwa towaru";
            this.colNazwaTowaru.FieldName = "NazwaTowaru";
            this.colNazwaTowaru.Name = "colNazwaTowaru";
            this.colNazwaTowaru.OptionsColumn.AllowEdit = false;
            this.colNazwaTowaru.OptionsColumn.ReadOnly = true;
            this.colNazwaTowaru.Visible = true;
            this.colNazwaTowaru.VisibleIndex = 0;
            this.colIlosc.Caption = "Ilość";
            this.colIlosc.FieldName = "Ilosc";
            this.colIlosc.Name = "colIlosc";
            this.colIlosc.OptionsColumn.AllowEdit = false;
            this.colIlosc.OptionsColumn.ReadOnly = true;
            this.colIlosc.Visible = true;
            this.colIlosc.VisibleIndex = 1;
            this.colJednMiary.Caption = "J. miary";
            this.colJednMiary.FieldName = "JednMiary";
            this.colJednMiary.Name = "colJednMiary";
            this.colJednMiary.OptionsColumn.AllowEdit = false;
            this.colJednMiary.OptionsColumn.ReadOnly = true;
            this.colJednMiary.Visible = true;
            this.colJednMiary.VisibleIndex = 2;
            this.colCenaNetto.Caption = "Cena netto";
            this.colCenaNetto.FieldName = "CenaNetto";
            this.colCenaNetto.Name = "colCenaNetto";
            this.colCenaNetto.OptionsColumn.AllowEdit = false;
            this.colCenaNetto.OptionsColumn.ReadOnly = true;
            this.colCenaNetto.Visible = true;
            this.colCenaNetto.VisibleIndex = 3;
            this.colCenaZakupu.Caption = "Cena zakupu";
            this.colCenaZakupu.FieldName = "CenaZakupuWaluta";
            this.colCenaZakupu.Name = "colCenaZakupu";
            this.colCenaZakupu.OptionsColumn.AllowEdit = false;
            this.colCenaZakupu.OptionsColumn.ReadOnly = true;
            this.colCenaZakupu.Visible = true;
            this.colCenaZakupu.VisibleIndex = 4;
            this.colWartoscNetto.Caption = "Wartość netto";
            this.colWartoscNetto.FieldName = "WartoscNettoWaluta";
            this.colWartoscNetto.Name = "colWartoscNetto";
            this.colWartoscNetto.OptionsColumn.AllowEdit = false;
            this.colWartoscNetto.OptionsColumn.ReadOnly = true;
            this.colWartoscNetto.Visible = true;
            this.colWartoscNetto.VisibleIndex = 5;
            this.colWartoscVat.Caption = "VAT";
            this.colWartoscVat.FieldName = "WartoscVatWaluta";
            this.colWartoscVat.Name = "colWartoscVat";
            this.colWartoscVat.OptionsColumn.AllowEdit = false;
            this.colWartoscVat.OptionsColumn.ReadOnly = true;
            this.colWartoscVat.Visible = true;
            this.colWartoscVat.VisibleIndex = 6;
            this.colStawkaVat.Caption = "Stawka VAT";
            this.colStawkaVat.FieldName = "StawkaVat";
            this.colStawkaVat.Name = "colStawkaVat";
            this.colStawkaVat.OptionsColumn.AllowEdit = false;
            this.colStawkaVat.OptionsColumn.ReadOnly = true;
            this.colStawkaVat.Visible = true;
            this.colStawkaVat.VisibleIndex = 7;
            this.colWartoscBrutto.Caption = "Wartość brutto";
            this.colWartoscBrutto.FieldName = "WartoscBruttoWaluta";
            this.colWartoscBrutto.Name = "colWartoscBrutto";
            this.colWartoscBrutto.OptionsColumn.AllowEdit = false;
            this.colWartoscBrutto.OptionsColumn.ReadOnly = true;
            this.colWartoscBrutto.Visible = true;
            this.colWartoscBrutto.VisibleIndex = 8;
            this.colPKWIU.Caption = "PKWiU";
            this.colPKWIU.FieldName = "PKWIU";
            this.colPKWIU.Name = "colPKWIU";
            this.colPKWIU.OptionsColumn.AllowEdit = false;
            this.colPKWIU.OptionsColumn.ReadOnly = true;
            this.colPKWIU.Visible = true;
            this.colPKWIU.VisibleIndex = 9;
            this.fakturyOnlineBindingSource.DataSource = typeof(Meltalix.DB.Model.FakturyOnline);
            this.colKontrahenci.Caption = "Sprzedawca";
            this.colKontrahenci.FieldName = "Kontrahenci.Nazwa";
            this.colKontrahenci.Name = "colKontrahenci";
            this.colKontrahenci.OptionsColumn.AllowEdit = false;
            this.colKontrahenci.OptionsColumn.ReadOnly = true;
            this.colKontrahenci.Visible = true;
            this.colKontrahenci.VisibleIndex = 1;
            this.colKontrahenci.Width = 88;
            this.colId_mob.FieldName = "Id_mob";
            this.colId_mob.Name = "colId_mob";
            this.colId_mob.OptionsColumn.AllowEdit = false;
            this.colId_mob.OptionsColumn.ReadOnly = true;
            this.colTyp.FieldName = "Typ";
            this.colTyp.Name = "colTyp";
            this.colTyp.OptionsColumn.AllowEdit = false;
            this.colTyp.OptionsColumn.ReadOnly = true;
            this.colNumer.FieldName = "Numer";
            this.colNumer.Name = "colNumer";
            this.colNumer.OptionsColumn.AllowEdit = false;
            this.colNumer.OptionsColumn.ReadOnly = true;
            this.colNumer.Visible = true;
            this.colNumer.VisibleIndex = 2;
            this.colNumer.Width = 88;
            this.colDataWystawienia.Caption = "Data wystawienia";
            this.colDataWystawienia.FieldName = "DataWystawienia";
            this.colDataWystawienia.Name = "colDataWystawienia";
            this.colDataWystawienia.OptionsColumn.AllowEdit = false;
            this.colDataWystawienia.OptionsColumn.ReadOnly = true;
            this.colDataWystawienia.Visible = true;
            this.colDataWystawienia.VisibleIndex = 3;
            this.colDataWystawienia.Width = 88;
            this.colDataSprzedazy.Caption = "Data sprzedaży";
            this.colDataSprzedazy.FieldName = "DataSprzedazy";
            this.colDataSprzedazy.Name = "colDataSprzedazy";
            this.colDataSprzedazy.OptionsColumn.AllowEdit = false;
            this.colDataSprzedazy.OptionsColumn.ReadOnly = true;
            this.colDataSprzedazy.Visible = true;
            this.colDataSprzedazy.VisibleIndex = 4;
            this.colDataSprzedazy.Width = 88;
            this.colTerminPlatnosci.Caption = "Termin płatności";
            this.colTerminPlatnosci.FieldName = "TerminPlatnosci";
            this.colTerminPlatnosci.Name = "colTerminPlatnosci";
            this.colTerminPlatnosci.OptionsColumn.AllowEdit = false;
            this.colTerminPlatnosci.OptionsColumn.ReadOnly = true;
            this.colTerminPlatnosci.Visible = true;
            this.colTerminPlatnosci.VisibleIndex = 5;
            this.colTerminPlatnosci.Width = 88;
            this.colMetodaPlatnosci.FieldName = "MetodaPlatnosci";
            this.colMetodaPlatnosci.Name = "colMetodaPlatnosci";
            this.colMetodaPlatnosci.OptionsColumn.AllowEdit = false;
            this.colMetodaPlatnosci.OptionsColumn.ReadOnly = true;
            this.colMetodaPlatnosci.Visible = true;
            this.colMetodaPlatnosci.VisibleIndex = 6;
            this.colMiejsceWystawienia.Caption = "Miejsce wystawienia";
            this.colMiejsceWystawienia.FieldName = "MiejsceWystawienia";
            this.colMiejsceWystawienia.Name = "colMiejsceWystawienia";
            this.colMiejsceWystawienia.OptionsColumn.AllowEdit = false;
            this.colMiejsceWystawienia.OptionsColumn.ReadOnly = true;
            this.colMiejsceWystawienia.Visible = true;
            this.colMiejsceWystawienia.VisibleIndex = 7;
            this.colMiejsceWystawienia.Width = 88;
            this.colDaneKnt.Caption = "Dane kontrahenta";
            this.colDaneKnt.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colDaneKnt.FieldName = "NazwaKnt";
            this.colDaneKnt.Name = "colDaneKnt";
            this.colDaneKnt.OptionsColumn.AllowEdit = false;
            this.colDaneKnt.OptionsColumn.ReadOnly = true;
            this.colDaneKnt.Visible = true;
            this.colDaneKnt.VisibleIndex = 8;
            this.colDaneKnt.Width = 88;
            this.repositoryItemMemoEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemMemoEdit1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.colUlicaKnt.FieldName = "UlicaKnt";
            this.colUlicaKnt.Name = "colUlicaKnt";
            this.colUlicaKnt.OptionsColumn.AllowEdit = false;
            this.colUlicaKnt.OptionsColumn.ReadOnly = true;
            this.colNrDomuKnt.FieldName = "NrDomuKnt";
            this.colNrDomuKnt.Name = "colNrDomuKnt";
            this.colNrDomuKnt.OptionsColumn.AllowEdit = false;
            this.colNrDomuKnt.OptionsColumn.ReadOnly = true;
            this.colNrLokaluKnt.FieldName = "NrLokaluKnt";
            this.colNrLokaluKnt.Name = "colNrLokaluKnt";
            this.colNrLokaluKnt.OptionsColumn.AllowEdit = false;
            this.colNrLokaluKnt.OptionsColumn.ReadOnly = true;
            this.colMiejscowoscKnt.FieldName = "MiejscowoscKnt";
            this.colMiejscowoscKnt.Name = "colMiejscowoscKnt";
            this.colMiejscowoscKnt.OptionsColumn.AllowEdit = false;
            this.colMiejscowoscKnt.OptionsColumn.ReadOnly = true;
            this.colKodPocztowyKnt.FieldName = "KodPocztowyKnt";
            this.colKodPocztowyKnt.Name = "colKodPocztowyKnt";
            this.colKodPocztowyKnt.OptionsColumn.AllowEdit = false;
            this.colKodPocztowyKnt.OptionsColumn.ReadOnly = true;
            this.colPocztaKnt.FieldName = "PocztaKnt";
            this.colPocztaKnt.Name = "colPocztaKnt";
            this.colPocztaKnt.OptionsColumn.AllowEdit = false;
            this.colPocztaKnt.OptionsColumn.ReadOnly = true;
            this.colNIPKnt.Caption = "NIP kontrahenta";
            this.colNIPKnt.FieldName = "NIPKnt";
            this.colNIPKnt.Name = "colNIPKnt";
            this.colNIPKnt.OptionsColumn.AllowEdit = false;
            this.colNIPKnt.OptionsColumn.ReadOnly = true;
            this.colNIPKnt.Width = 88;
            this.colNettoRazem.Caption = "Netto razem";
            this.colNettoRazem.FieldName = "NettoRazem";
            this.colNettoRazem.Name = "colNettoRazem";
            this.colNettoRazem.OptionsColumn.AllowEdit = false;
            this.colNettoRazem.OptionsColumn.ReadOnly = true;
            this.colNettoRazem.Visible = true;
            this.colNettoRazem.VisibleIndex = 9;
            this.colNettoRazem.Width = 88;
            this.colVatRazem.Caption = "VAT razem";
            this.colVatRazem.FieldName = "VatRazem";
            this.colVatRazem.Name = "colVatRazem";
            this.colVatRazem.OptionsColumn.AllowEdit = false;
            this.colVatRazem.OptionsColumn.ReadOnly = true;
            this.colVatRazem.Visible = true;
            this.colVatRazem.VisibleIndex = 10;
            this.colVatRazem.Width = 88;
            this.colBruttoRazem.Caption = "Brutto razem";
            this.colBruttoRazem.FieldName = "BruttoRazem";
            this.colBruttoRazem.Name = "colBruttoRazem";
            this.colBruttoRazem.OptionsColumn.AllowEdit = false;
            this.colBruttoRazem.OptionsColumn.ReadOnly = true;
            this.colBruttoRazem.Visible = true;
            this.colBruttoRazem.VisibleIndex = 11;
            this.colBruttoRazem.Width = 88;
            this.colZaplacono.AppearanceHeader.Options.UseTextOptions = true;
            this.colZaplacono.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colZaplacono.Caption = "Zapłacono";
            this.colZaplacono.FieldName = "Zaplacono";
            this.colZaplacono.Name = "colZaplacono";
            this.colZaplacono.OptionsColumn.AllowEdit = false;
            this.colZaplacono.OptionsColumn.ReadOnly = true;
            this.colZaplacono.Visible = true;
            this.colZaplacono.VisibleIndex = 13;
            this.colZaplacono.Width = 88;
            this.colNotatki.FieldName = "Notatki";
            this.colNotatki.Name = "colNotatki";
            this.colNotatki.OptionsColumn.AllowEdit = false;
            this.colNotatki.OptionsColumn.ReadOnly = true;
            this.colZatwierdzona.FieldName = "Zatwierdzona";
            this.colZatwierdzona.Name = "colZatwierdzona";
            this.colZatwierdzona.OptionsColumn.AllowEdit = false;
            this.colZatwierdzona.OptionsColumn.ReadOnly = true;
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowEdit = false;
            this.colID.OptionsColumn.ReadOnly = true;
            this.layoutControl2.Controls.Add(this.okresEdit);
            this.layoutControl2.Controls.Add(this.zaksiegowanyCheck);
            this.layoutControl2.Controls.Add(this.nowyCheck);
            this.layoutControl2.Controls.Add(this.firmyEdit);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(2, 29);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.layoutControlGroup2;
            this.layoutControl2.Size = new System.Drawing.Size(1231, 78);
            this.layoutControl2.TabIndex = 0;
            this.layoutControl2.Text = "layoutControl2";
            this.okresEdit.EditValue = null;
            this.okresEdit.Location = new System.Drawing.Point(413, 22);
            this.okresEdit.MenuManager = this.ribbon;
            this.okresEdit.Name = "okresEdit";
            this.okresEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.okresEdit.Properties.Appearance.Options.UseFont = true;
            this.okresEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.okresEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.okresEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.okresEdit.Properties.MaskSettings.Set("mask", "y");
            this.okresEdit.Properties.VistaCalendarViewStyle = DevExpress.XtraEditors.VistaCalendarViewStyle.YearView;
            this.okresEdit.Size = new System.Drawing.Size(193, 32);
            this.okresEdit.StyleController = this.layoutControl2;
            this.okresEdit.TabIndex = 9;
            this.zaksiegowanyCheck.Location = new System.Drawing.Point(688, 28);
            this.zaksiegowanyCheck.MenuManager = this.ribbon;
            this.zaksiegowanyCheck.Name = "zaksiegowanyCheck";
            this.zaksiegowanyCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.zaksiegowanyCheck.Properties.Appearance.Options.UseFont = true;
            this.zaksiegowanyCheck.Properties.Caption = "Zaksięgowany";
            this.zaksiegowanyCheck.Size = new System.Drawing.Size(359, 22);
            this.zaksiegowanyCheck.StyleController = this.layoutControl2;
            this.zaksiegowanyCheck.TabIndex = 8;
            this.zaksiegowanyCheck.Tag = "1";
            this.zaksiegowanyCheck.EditValueChanged += new System.EventHandler(this.FiltrEdit_Click);
            this.nowyCheck.Location = new System.Drawing.Point(612, 27);
            this.nowyCheck.MenuManager = this.ribbon;
            this.nowyCheck.Name = "nowyCheck";
            this.nowyCheck.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.nowyCheck.Properties.Appearance.Options.UseFont = true;
            this.nowyCheck.Properties.Caption = "Nowy";
            this.nowyCheck.Size = new System.Drawing.Size(70, 22);
            this.nowyCheck.StyleController = this.layoutControl2;
            this.nowyCheck.TabIndex = 7;
            this.nowyCheck.Tag = "0";
            this.nowyCheck.EditValueChanged += new System.EventHandler(this.FiltrEdit_Click);
            this.firmyEdit.Location = new System.Drawing.Point(64, 22);
            this.firmyEdit.Name = "firmyEdit";
            this.firmyEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.firmyEdit.Properties.Appearance.Font = new System.Drawing.Font("Nunito", 9.749998F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.firmyEdit.Properties.Appearance.Options.UseFont = true;
            this.firmyEdit.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.firmyEdit.Properties.AppearanceDisabled.Options.UseFont = true;
            this.firmyEdit.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.firmyEdit.Properties.AppearanceDropDown.Options.UseFont = true;
            this.firmyEdit.Properties.AppearanceDropDownHeader.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.firmyEdit.Properties.AppearanceDropDownHeader.Options.UseFont = true;
            this.firmyEdit.Properties.AppearanceFocused.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.firmyEdit.Properties.AppearanceFocused.Options.UseFont = true;
            this.firmyEdit.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Nunito", 9.749998F);
            this.firmyEdit.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.firmyEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firmyEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("OptimaLogin", "Nazwa")});
            this.firmyEdit.Properties.DisplayMember = "OptimaLogin";
            this.firmyEdit.Properties.ImmediatePopup = true;
            this.firmyEdit.Properties.NullText = "[Wybierz firme]";
            this.firmyEdit.Properties.ShowFooter = false;
            this.firmyEdit.Properties.ShowHeader = false;
            this.firmyEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.firmyEdit.Properties.ValueMember = "OptimaLogin";
            this.firmyEdit.Size = new System.Drawing.Size(289, 32);
            this.firmyEdit.StyleController = this.layoutControl2;
            this.firmyEdit.TabIndex = 6;
            this.firmyEdit.EditValueChanged += new System.EventHandler(this.FiltrEdit_Click);
            this.layoutControlGroup2.AppearanceItemCaption.Font = new System.Drawing.Font("Nunito SemiBold", 9.749998F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.layoutControlGroup2.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem2,
            this.layoutControlItem2,
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.layoutControlGroup2.Size = new System.Drawing.Size(1231, 78);
            this.layoutControlGroup2.TextVisible = false;
            this.layoutControlItem1.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem1.Control = this.firmyEdit;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(349, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(349, 40);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(349, 64);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "Firma:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(38, 18);
            this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(1043, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(174, 64);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem2.Control = this.nowyCheck;
            this.layoutControlItem2.Location = new System.Drawing.Point(602, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(76, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(76, 30);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(76, 64);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            this.layoutControlItem5.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem5.Control = this.zaksiegowanyCheck;
            this.layoutControlItem5.Location = new System.Drawing.Point(678, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(365, 64);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            this.layoutControlItem6.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem6.Control = this.okresEdit;
            this.layoutControlItem6.Location = new System.Drawing.Point(349, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(253, 0);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(253, 40);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(253, 64);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.Text = "Okres:";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(38, 18);
            this.colStatus.AppearanceCell.Options.UseTextOptions = true;
            this.colStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStatus.AppearanceHeader.Options.UseTextOptions = true;
            this.colStatus.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStatus.Caption = "Status";
            this.colStatus.FieldName = "FakturyOnlineFlag";
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.AllowEdit = false;
            this.colStatus.OptionsColumn.ReadOnly = true;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 12;
            this.colStatus.Width = 92;
            this.loginLabel.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.loginLabel.Caption = "[Zaloguj do firmy...]";
            this.loginLabel.Id = 1;
            this.loginLabel.ItemAppearance.Normal.ForeColor = System.Drawing.Color.White;
            this.loginLabel.ItemAppearance.Normal.Options.UseForeColor = true;
            this.loginLabel.Name = "loginLabel";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1267, 885);
            this.IconOptions.ShowIcon = false;
            this.Name = "FakturyOnlineModule";
            this.Text = "Faktury On-Line";
            ((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pozycjeVatView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fakturyOnlineBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.okresEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okresEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zaksiegowanyCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nowyCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firmyEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
