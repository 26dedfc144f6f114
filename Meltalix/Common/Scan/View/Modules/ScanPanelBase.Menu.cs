using Common.Core.View.Dialogs;
using Common.Enums;
using Common.FK.Core;
using Common.Scan.Classes;
using Common.Scan.Helpers;
using Common.Scan.Items;
using Common.Scan.View.ViewControl;
using Common.Scan.View.ViewControl.Enova;
using Common.Scan.View.ViewControl.Insert;
using Common.Scan.View.ViewControl.InsertNexo;
using Common.UI;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Fk.Core.Interfaces;
using Ksef.Logic;
using Meltalix.Data.Items;
using Meltalix.DB.Model;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.Modules
{
    /// <summary>
    /// The scanned-documents module: a client's scanned invoices (local, from the web scan
    /// service, EVA and KSeF) with their state in the accounting program, commits of checked
    /// invoices and the client's scanning and OCR. Its groups show once logged in.
    /// </summary>
    public partial class ScanPanelBase
    {
        private IContainer components;
        private BackgroundWorker updateWorker;
        private BarStaticItem czaspracyLabel;
        private BarEditItem notatkaItem;
        private RepositoryItemComboBox notatkaEdit;
        private LabelControl infoLabel;
        private PanelControl topPanel;
        private RibbonPageGroup dokumentyGroup;
        private RibbonPageGroup skanowanieGroup;
        private List<DXMenuItem> menu_items;
        private ICreatorItem obdCreator;

        public ScanPanelBase()
        {
            InitializeComponent();
            stop_watch = new System.Diagnostics.Stopwatch();
            logout_timer = new System.Diagnostics.Stopwatch();
            rozliczenieKbCore = new RozliczenieKBCore();
            // Tag DownloadAgain marks the item that downloads the file again.
            menu_items = new List<DXMenuItem>
            {
                new DXMenuItem("Pobierz ponownie", (s, e) => DownloadFileAgain()) { Tag = "DownloadAgain" },
                new DXMenuItem("Usuń", (s, e) => DeleteRekords())
            };
        }

        public override void CreateMenu(string module_name)
        {
            dokumentyGroup = CreateGroup("Dokumenty");
            CreateButtonItem("Pobierz dokumenty", dokumentyGroup, 4, BtnGetDok_ItemClick);
            CreateButtonItem("Pobierz wg dat", dokumentyGroup, 5, DownloadByDatesItem_ItemClick);
            CreateButtonItem("Pobierz z EVA", dokumentyGroup, 6, (s, e) => DownloadInvoiceDocuments(false, false, true));
            CreateButtonItem("Pobierz z KSeF", dokumentyGroup, 7, (s, e) => PobierzZKsef());
            CreateButtonItem("Usuń", dokumentyGroup, 8, (s, e) => DeleteRekords());
            CreateButtonItem("Dodaj kontrahenta", dokumentyGroup, 13, (s, e) => DodajKontrahenta());
            dokumentyGroup.ItemLinks.AddRange(new BarItem[] { edit_date_od, edit_date_do, notatkaItem });

            skanowanieGroup = CreateGroup("Skanowanie");
            // Tag tells ItemScan_ItemClick the kind: false for a purchase, true for a sale.
            CreateButtonItem("Skanuj zakup", skanowanieGroup, 9, ItemScan_ItemClick).Tag = false;
            CreateButtonItem("Skanuj sprzedaż", skanowanieGroup, 9, ItemScan_ItemClick).Tag = true;
            CreateButtonItem("OCR na żądanie", skanowanieGroup, 10, StartOcrItem_ItemClick);
            CreateButtonItem("Kopiuj plik", skanowanieGroup, 11, CopyFileItem_ItemClick);
            CreateButtonItem("Katalog klienta", skanowanieGroup, 12, OpenClientDirItem_ItemClick);

            base.CreateMenu(module_name);
        }

        protected override void EnableDisableControls(bool enable)
        {
            base.EnableDisableControls(enable);
            // true is the logged-out state (LogoutFk passes it), so the groups hide then and show
            // once logged in.
            dokumentyGroup.Visible = !enable;
            skanowanieGroup.Visible = !enable;
        }

        protected override void LoginFK()
        {
            base.LoginFK();
            var lr = LoginFkCore.LoginFkWithModules(new LoginParams(Context, false) { HelpUrl = HelpUrl });
            // A null result means no login; the parameters are left as they were.
            if (lr == null)
                return;
            InitLoginParameters(lr);
        }

        /// <summary>
        /// Ends the working session: timers stop, the program logs out and the list empties.
        /// </summary>
        protected override void LogoutFk()
        {
            base.LogoutFk();
            infoTimer.Stop();
            stop_watch.Stop();
            logout_timer.Stop();
            // program is null when nothing was logged in.
            if (program != null)
            {
                program.Wyloguj();
                program = null;
            }
            loginKnt = null;
            scanDataClassBindingSource.Clear();
            loginStatuaLabel.Caption = string.Empty;
            infoLabel.Text = string.Empty;
            EnableDisableControls(true);
        }

        protected override void ChangeFirm()
        {
            base.ChangeFirm();
            // Changing firm logs out first, then logs in to the new one.
            LogoutFk();
            LoginFK();
        }

        protected ScanDataClass GetSelectedRow()
        {
            return mainView.GetFocusedRow() as ScanDataClass;
        }

        /// <summary>
        /// Opens the focused row in the document window with the chosen program's posting control;
        /// after a save the scan is added to the program when the session asks for it.
        /// </summary>
        private void EditFaktura(bool faster)
        {
            var row = GetSelectedRow();
            // Does nothing without a focused row or a logged-in program.
            if (row == null || program == null) return;
            var p = new FkViewParams
            {
                ProgramFk = program,
                TypRejestru = row.DaneFaktury.DaneFakturyType == DaneFakturyType.Sprzedazowa ? TypRejestru.Sprzedaz : TypRejestru.Zakupu,
                Edit = string.IsNullOrEmpty(row.DaneFaktury.IdDokProgramFK),
                FastInput = faster || faster_input,
                OdwzorowanieKategorii = odwzorowanie_kategorii,
                OkresRoboczy = okres_roboczy
            };
            using (var form = new ScanViewerForm(this, row, CreatePostingControl(p)))
            {
                // The scan goes to the program only after a save with OK and when the session asks
                // for it.
                if (form.ShowDialog(this) == DialogResult.OK && dodajSkanDoFK)
                    DodajPdfToFk(row, new CommitFvatItem { Data = row, FaktutaNew = row.Faktura });
            }
            // Refreshed after a cancel too.
            mainView.RefreshData();
        }

        /// <summary>
        /// The posting control of the program type; both nexo connectors share one control, on its
        /// simple entry.
        /// </summary>
        private static Common.Scan.ViewControl.CoreView CreatePostingControl(FkViewParams p)
        {
            switch (p.ProgramFk.TypProgramu)
            {
                case ProgramFKTyp.Optima:
                    return p.TypRejestru == TypRejestru.Sprzedaz ? new OptimaSprzedazControl(p) : new OptimaZakupControl(p);
                case ProgramFKTyp.Insert:
                    return p.TypRejestru == TypRejestru.Sprzedaz ? new InsertSprzedazControl(p) : new InsertZakupControl(p);
                case ProgramFKTyp.Enova:
                    return new BaseEnovaControl(p);
                case ProgramFKTyp.InsertNexo:
                // Both nexo connector types use the same control.
                case ProgramFKTyp.InsertNexo2:
                    return new BaseInsertNexoControl(p, false);
                default:
                    // Any other program type has no posting control.
                    throw new NotImplementedException($"Kontrolka księgowania programu {p.ProgramFk.TypProgramu} nie jest jeszcze w programie");
            }
        }

        /// <summary>
        /// Purchases show every document but the sales, sales only those.
        /// </summary>
        private void FilterData()
        {
            switch (typDocEdit.SelectedItem as string)
            {
                case "Zakup":
                    // Not-equal, so every type other than sales shows as purchase.
                    mainView.ActiveFilterString = $"[DaneFaktury.DaneFakturyType] <> {(int)DaneFakturyType.Sprzedazowa}";
                    break;
                case "Sprzedaż":
                    mainView.ActiveFilterString = $"[DaneFaktury.DaneFakturyType] = {(int)DaneFakturyType.Sprzedazowa}";
                    break;
                default:
                    // Wszystkie or no choice clears the filter.
                    mainView.ActiveFilterCriteria = null;
                    break;
            }
        }

        private void ShowInfoLabel(string text)
        {
            // Messages add up, joined by " | ".
            infoLabel.Text = string.IsNullOrEmpty(infoLabel.Text) ? text : infoLabel.Text + " | " + text;
        }

        /// <summary>
        /// Tells of the client's documents whose download from EVA failed.
        /// </summary>
        private void GetClientErrors()
        {
            // Needs a logged-in client; loginKnt is null after logout.
            var count = Context.DbSession.Query<DaneFaktury>().Count(d => d.Kontrahent.ID == loginKnt.ID && d.Status == DaneFakturyStatus.BladPobraniaZApiEva);
            if (count > 0) ShowInfoLabel($"Błędy pobrania z EVA: {count}");
        }

        /// <summary>
        /// Tells of the client's online invoices not imported yet.
        /// </summary>
        private void CheckFakturyOnline()
        {
            var count = Context.DbSession.Query<FakturyOnline>().Count(f => f.Kontrahenci.ID == loginKnt.ID && f.FakturyOnlineFlag == FakturyOnlineFlag.NOWY);
            if (count > 0) ShowInfoLabel($"Faktury online do importu: {count}");
        }

        private void SendEdiXml(string xml, string indeks)
        {
            new ScanDownloaderHelper(loginKnt, Context).SendEdiXml(xml, indeks);
        }

        private void PobierzZKsef()
        {
            // This button always downloads purchases; the dialog closes by itself when done.
            using (var dial = new ProgressWithLogDialog("Pobieranie dokumentów z KSeF", DoWorkKsef, new PobierzZKsefOption { KsefInvoiceType = TypFakturyKsef.Zakupowe }) { AutoClose = true })
                dial.ShowDialog();
            mainView.RefreshData();
        }

        /// <summary>
        /// Creates the focused row's contractor, read from the invoice, in the accounting program.
        /// </summary>
        private void DodajKontrahenta()
        {
            var row = GetSelectedRow();
            // Only for rows whose KontrahentStatus is 0.
            if (row == null || row.KontrahentStatus != 0) return;
            var creator = program.GetPodmiotCreator(Context);
            var knt = row.Faktura.Kontrahent;
            // The contractor's code in the program is its NIP.
            if (!creator.Create(new KontrahentItem { NIP = knt.NIP, Nazwa = knt.Nazwa, Akronim = knt.NIP }))
            {
                CommonDialogs.MessageBoxError(creator.Error);
                return;
            }
            // The row's contractor status is read again after the contractor is created.
            UpdateStatusKntByNip(row);
            mainView.RefreshData();
        }

        /// <summary>
        /// infoTimer ticks every 10000 ms, that is every 10 s.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            scanDataClassBindingSource = new BindingSource(components) { DataSource = typeof(ScanDataClass) };
            infoTimer = new Timer(components) { Interval = 10000 };
            updateWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            edit_date_od = new BarEditItem { Caption = "Od", Edit = new RepositoryItemDateEdit() };
            edit_date_do = new BarEditItem { Caption = "Do", Edit = new RepositoryItemDateEdit() };
            notatkaEdit = new RepositoryItemComboBox();
            notatkaItem = new BarEditItem { Caption = "Notatka", Edit = notatkaEdit };
            czaspracyLabel = new BarStaticItem();
            loginStatuaLabel = new BarStaticItem();
            trybyLabel = new BarStaticItem();
            opcjeInfoItemBtn = new BarButtonItem { Caption = "Opcje", Alignment = BarItemLinkAlignment.Right };
            typDocEdit = new ComboBoxEdit { Dock = DockStyle.Left, Width = 140 };
            statusLabel = new LabelControl { Dock = DockStyle.Left, Padding = new Padding(8, 4, 8, 0) };
            infoLabel = new LabelControl { Dock = DockStyle.Left, ForeColor = System.Drawing.Color.DarkRed, Padding = new Padding(8, 4, 8, 0) };
            topPanel = new PanelControl { Dock = DockStyle.Top, Height = 28 };

            typDocEdit.Properties.Items.AddRange(new object[] { "Wszystkie", "Zakup", "Sprzedaż" });
            typDocEdit.EditValueChanged += (s, e) => FilterData();
            topPanel.Controls.Add(infoLabel);
            topPanel.Controls.Add(statusLabel);
            topPanel.Controls.Add(typDocEdit);
            Controls.Add(topPanel);
            Controls.SetChildIndex(topPanel, 1);

            ribbonStatusBar.ItemLinks.AddRange(new BarItem[] { czaspracyLabel, loginStatuaLabel, trybyLabel, opcjeInfoItemBtn });

            mainView.OptionsBehavior.Editable = false;
            mainView.OptionsSelection.MultiSelect = true;
            mainView.Columns.AddRange(new[]
            {
                new GridColumn { Caption = "Status", FieldName = "DaneFaktury.Status", VisibleIndex = 0, Width = 110 },
                new GridColumn { Caption = "Numer", FieldName = "Faktura.NrFaktury.NrFaktury", VisibleIndex = 1, Width = 120 },
                new GridColumn { Caption = "Data", FieldName = "DataDokumentu", VisibleIndex = 2, Width = 90 },
                new GridColumn { Caption = "Kontrahent", FieldName = "Faktura.Kontrahent.Nazwa", VisibleIndex = 3, Width = 180 },
                new GridColumn { Caption = "NIP", FieldName = "Faktura.Kontrahent.NIP", VisibleIndex = 4, Width = 100 },
                new GridColumn { Caption = "Numer w FK", FieldName = "NumerDokumentu", VisibleIndex = 5, Width = 120 },
                new GridColumn { Caption = "Netto", FieldName = "Netto", VisibleIndex = 6 },
                new GridColumn { Caption = "VAT", FieldName = "Vat", VisibleIndex = 7 },
                new GridColumn { Caption = "Brutto", FieldName = "Brutto", VisibleIndex = 8 },
                new GridColumn { Caption = "Waluta", FieldName = "Waluta", VisibleIndex = 9, Width = 50 },
                new GridColumn { Caption = "Notatka", FieldName = "DaneFaktury.Notatka", VisibleIndex = 10, Width = 150 }
            });
            mainGrid.DataSource = scanDataClassBindingSource;

            infoTimer.Tick += InfoTimer_Tick;
            updateWorker.DoWork += UpdateWorker_DoWork;
            notatkaEdit.CloseUp += NotatkaItem_CloseUp;
            mainView.PopupMenuShowing += FakturyView_PopupMenuShowing;
            mainView.KeyUp += FakturyView_KeyUp;
            mainView.RowClick += FakturyView_RowClick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // updateWorker is not created in components, so it is disposed on its own.
                updateWorker?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
