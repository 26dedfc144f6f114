/*
 * Shows the scanned invoice documents of the logged-in client (loginKnt) in a grid and runs the
 * ribbon, keyboard and context-menu actions on them. DownloadInvoiceDocuments is the loading path:
 * it clears the binding source and then runs DoWork (local database) and DoWorkWWW (remote
 * downloader) inside progress dialogs. Each loaded record goes through GetScanData, and for open
 * or transferred documents through LoadDocumentByID, which overlays the values from the accounting
 * program. While loading runs, the info timer is stopped. Afterwards the timer drives a background
 * worker that rewrites the status bar from the same binding source, stop_watch and statystyka.
 */
using NHibernate.Linq;
using System.ComponentModel;
using System.Diagnostics;
using Meltalix.Data;
using NHibernate.Criterion;
using System.Collections.Generic;
using Meltalix.Utils;
using System.Threading;
using NHibernate;
using Meltalix.Business;
using Meltalix.DB;
using Meltalix.DB.Model;
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Meltalix.Lang;
using System.Xml.Linq;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using MeltalixOCR.DaneFaktury;
using Common.UI;
using Common.Scan.Classes;
using Common.Scan.Langs;
using DevExpress.XtraBars.Docking;
using Common.Enums;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Filtering;
using DevExpress.Utils.Menu;
using NHibernate.Impl;
using BIRService;
using System.Drawing.Imaging;
using Common.Scaning;
using DevExpress.XtraGrid.Views.Layout;
using Common.Scan.Core;
using Common.Core.Interfaces;
using DevExpress.Utils.Extensions;
using Common.Core.Items;
using Common.Core.WindowsService;
using Common.Core.View.Views;
using Common.Core.View.Dialogs;
using Fk.Core.Interfaces;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout.Drawing;
using Common.FK.Core;
using DevExpress.XtraGrid.Blending;
using Common.Scan.Helpers;
using DevExpress.Data;
namespace Common.Scan.View.Modules
{
    public partial class ScanPanelBase : BaseGridFkView
    {
        /// <summary>
        /// Creates obdCreator on first use and keeps it in the field for later calls. It then sends
        /// the invoice PDF path, the new invoice's FK contractor id, the document number as title
        /// and the FK document id. A false result is turned into an exception carrying
        /// obdCreator.Error, so a refused create and a thrown error both end in the same log entry
        /// and error dialog. Nothing is rethrown, so the caller gets no signal either way.
        /// </summary>
        public void DodajPdfToFk(ScanDataClass data, CommitFvatItem commitFvat)
        {
            if (obdCreator == null)
            {
                this.obdCreator = MainOBDCreator.GetOBDCreator(program, Context);
            }
            try
            {
                if (!obdCreator.Create(new Meltalix.Data.Items.OBDItem
                {
                    FilePath = data.DaneFaktury.PdfName,
                    KontrahentId = commitFvat.FaktutaNew.Kontrahent.IdFk,
                    Tytul = data.NumerDokumentu,
                    RvatId = data.DaneFaktury.IdDokProgramFK
                }))
                {
                    throw new Exception(obdCreator.Error);
                }
            }
            catch (Exception e)
            {
                Context.AddLogEx("ODB DodajPdfToFk", e);
                CommonDialogs.MessageBoxError(e, "Błąd dodawania skanu pdf do programu FK");
            }
        }
        private void BtnGetDok_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reloads both local and remote documents; the EVA source is skipped here.
            DownloadInvoiceDocuments(true, true, false);
        }

        protected override void ReLoadData()
        {
            // The base reload runs first, then the same download that the ribbon button starts.
            base.ReLoadData();

            DownloadInvoiceDocuments(true, true, false);
        }
        private void StartOcrItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reloads the client from the database so the Zczytuje flag reflects the stored value
            // rather than the copy held by this panel.
            Context.DbSession.Refresh(loginKnt);

            if (loginKnt.Zczytuje == true)
            {
                CommonDialogs.MessageBoxInfo(MainLang.customer_get_currently_read);
                return;
            }

            try
            {
                // OCR is refused only when the service reports API_STOPPED; any other status lets
                // it proceed.
                if (ServiceTools.CheckStatusService(ContextApp.ServiceName) == Common.Enums.StatusWinService.API_STOPPED)
                {
                    CommonDialogs.MessageBoxInfo(Langs.Scan.msgInfo_6);
                    return;
                }

                Context.AddLog($"Włączono OCR na żądanie klienta {loginKnt.OptimaLogin}");
                SpyService.Wrapper.ScanInvoiceWorkManual scanManual = new SpyService.Wrapper.ScanInvoiceWorkManual(Context.DbSession);

                SpyService.Wrapper.Property.ScanInvoiceOcrParams param = new SpyService.Wrapper.Property.ScanInvoiceOcrParams
                {
                    Klient = loginKnt,
                };

                // The dialog runs scanManual.ScanOCR with param while it is shown modally; the
                // using block disposes it once it closes.
                using (LoggerDialog logDial = new LoggerDialog("Proces OCR", scanManual.ScanOCR, param)) logDial.ShowDialog();

            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }
        }

        private void ItemScan_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The item's Tag is converted to a bool and passed to Scan; an item without a Tag does
            // nothing.
            if (e.Item.Tag == null) return;

            var runner = new MainScanning(loginKnt, Context);
            runner.Scan(Convert.ToBoolean(e.Item.Tag));
        }

        private void CopyFileItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            Meltalix.Utils.ClientFileWrapper.CopyFile(Context, loginKnt, loginKnt.ScanSale, -1, false, "", false);
        }

        private void OpenClientDirItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (loginKnt == null) return;

            if (Directory.Exists(loginKnt.FolderPath))
            {
                // Process.Start with a folder path hands it to the shell, which opens the folder;
                // a missing folder gives an error showing the path instead.
                System.Diagnostics.Process.Start(loginKnt.FolderPath);
            }
            else
            {
                CommonDialogs.MessageBoxError(string.Format(MainLang.no_directory, loginKnt.FolderPath));
            }
        }

        private void FakturyView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only a right-click on a data row builds the menu; focusing that row first makes
            // later menu actions apply to it.
            if (e.HitInfo.InRow == false) return;

            (sender as GridView).FocusedRowHandle = e.HitInfo.RowHandle;

            var row = (ScanDataClass)mainView.GetRow(e.HitInfo.RowHandle);

            if (row == null) return;

            if (e.Menu == null) return;

            // Refreshing from the session makes the enable rules below use the stored flags rather
            // than values loaded when the list was built.
            Context.DbSession.Refresh(row.DaneFaktury);

            // Every item in menu_items is added to the menu; untagged or unlisted items keep
            // whatever Enabled, Visible and Caption they already had. These are the same item
            // objects on every popup, so each state set here carries over to the next popup.
            for (int i = 0; i < menu_items.Count; i++)
            {
                string tag = menu_items[i].Tag?.ToString();

                switch (tag)
                {
                    case "PoprawItem":
                        // A null processed flag is treated as not processed.
                        menu_items[i].Enabled = row.DaneFaktury.PrzetworzonoPlik.GetValueOrDefault();
                        break;
                    case "OpenOptimaItem":
                        menu_items[i].Enabled = row.DaneFaktury.PrzetworzonoPlik.GetValueOrDefault();
                        break;
                    // Disabled only for a processed file that is still marked for posting.
                    // Otherwise the caption shows msgInfo_8 when NieKsiegowac is true and
                    // msgInfo_9 when it is not. Example: unprocessed, NieKsiegowac false gives an
                    // enabled item with caption msgInfo_9.
                    case "NieKsiegowacItem":
                        menu_items[i].Enabled = true;
                        if (row.DaneFaktury.PrzetworzonoPlik.GetValueOrDefault() && row.DaneFaktury.NieKsiegowac == false)
                        {
                            menu_items[i].Enabled = false;
                        }
                        else {
                            menu_items[i].Caption = row.DaneFaktury.NieKsiegowac == true ? Langs.Scan.msgInfo_8 : Langs.Scan.msgInfo_9;
                        }
                        break;
                    case "StatusVat":
                        menu_items[i].Enabled = row.DaneFaktury.PrzetworzonoPlik.GetValueOrDefault();
                        break;
                    case "NieprzetworzonyFlag":
                        menu_items[i].Enabled = row.DaneFaktury.Status == DaneFakturyStatus.TRANSFERRED_TO_SCANNER;
                        break;
                    case "DownloadAgain":
                        // Hidden for documents that are local.
                        menu_items[i].Visible = !row.DaneFaktury.Local;
                        break;
                    case "RozliczKB":
                        // Shown only when KB settlement is active and this row's settlement status
                        // is still NIEOPRACOWANY.
                        menu_items[i].Visible = rozliczenieKbCore.IsRozliczKB
                            && row.DaneFaktury.StatusRozlKB == StatusRozliczeniaKB.NIEOPRACOWANY;
                        break;
                }

                ((DevExpress.XtraGrid.Menu.GridViewMenu)e.Menu).Items.Add(menu_items[i]);
            }
        }

        /// <summary>
        /// Selected rows win; with no selection the focused row is used, and with no focused row
        /// the list is empty. Rows that are not ScanDataClass are added as null.
        /// </summary>
        protected List<ScanDataClass> GetSelectedRows()
        {
            List<ScanDataClass> scans = new List<ScanDataClass>();

            if (mainView.SelectedRowsCount > 0)
            {
                foreach (int ind in mainView.GetSelectedRows())
                {
                    scans.Add(mainView.GetRow(ind) as ScanDataClass);
                }
            }
            else if (mainView.FocusedRowHandle > -1)
            {
                scans.Add(mainView.GetFocusedRow() as ScanDataClass);
            }

            return scans;
        }
        private void SelectFocusedRow()
        {
            mainView.SelectRow(mainView.FocusedRowHandle);
        }
        private void DeleteRekords()
        {
            try
            {
                // Adding the focused row to the selection means it is always deleted along with
                // any selected rows. The check below then fails only when no row is focused or
                // selected.
                SelectFocusedRow();

                if (mainView.SelectedRowsCount < 1)
                {
                    CommonDialogs.MessageBoxInfo(MainLang.select_row_delete);
                    return;
                }

                if (CommonDialogs.MessageBoxYesNo(MainLang.delete_row_quest) == DialogResult.No) return;

                int[] selectedIndex = mainView.GetSelectedRows();

                List<ScanDataClass> datas = new List<ScanDataClass>();

                foreach (int ind in selectedIndex)
                {
                    datas.Add(mainView.GetRow(ind) as ScanDataClass);
                }

                List<string> pdfsToDelete = new List<string>();

                using (ITransaction tran = Context.DbSession.BeginTransaction())
                {
                    Context.AddLog("Ilość dokumentów do usunięcia: " + datas.Count);

                    foreach (ScanDataClass d in datas)
                    {
                        // Records whose file is already processed are skipped without notice, yet
                        // the final message is still shown.
                        if (d.DaneFaktury.PrzetworzonoPlik.GetValueOrDefault() == false)
                        {
                            // The PDF is removed from disk only after the database delete is
                            // committed.
                            pdfsToDelete.Add(d.DaneFaktury.PdfName);

                            Context.DbSession.Delete(d.DaneFaktury);

                            scanDataClassBindingSource.Remove(d);

                            Context.AddLog("Usunięto plik -> " + d.DaneFaktury.PdfName);
                        }
                    }

                    // All database deletes commit together in one transaction. The PDFs are
                    // removed only afterwards, so a failed commit leaves every file on disk.
                    tran.Commit();

                    foreach (string pdf in pdfsToDelete)
                    {
                        if (File.Exists(pdf))
                        {
                            File.Delete(pdf);
                        }
                    }
                } 

                mainView.RefreshData();

                CommonDialogs.MessageBoxInfo(MainLang.rows_delete);
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }

        }

        private void UpdateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, which is why UpdatePanelInfo marshals its label updates
            // through Invoke.
            UpdatePanelInfo();
        }

        private void UpdateStatusBar(decimal avg)
        {
            // Skipped when statystyka or stop_watch is null; otherwise it replaces the caption set
            // earlier in UpdatePanelInfo with msgInfo_11 built from hours, minutes, entered
            // invoice count and the average.
            if (statystyka != null && stop_watch != null)
            {
                czaspracyLabel.Caption = string.Format(Langs.Scan.msgInfo_11, stop_watch.Elapsed.Hours, stop_watch.Elapsed.Minutes,
                    statystyka.IloscFakturWprowadzonych, avg);
            }
        }
        private void UpdatePanelInfo()
        {
            try
            {
                if (ribbonStatusBar.InvokeRequired)
                {
                    ribbonStatusBar.Invoke((MethodInvoker)(() =>
                    {
                        // The hh format takes only the hours component and drops whole days, so 1
                        // day 2 h 5 min shows as 02:05.
                        czaspracyLabel.Caption = "Czas pracy: " + stop_watch.Elapsed.ToString(@"hh\:mm");
                    }));
                }
                else
                {
                    czaspracyLabel.Caption = "Czas pracy: " + stop_watch.Elapsed.ToString(@"hh\:mm");
                }

                var source_list = scanDataClassBindingSource.List.Cast<ScanDataClass>().ToList();

                // Only processed files not marked NieKsiegowac count towards the recognition
                // average.
                source_list = source_list.Where(y => y.DaneFaktury.PrzetworzonoPlik == true && y.DaneFaktury.NieKsiegowac == false).ToList();

                decimal avg = 0;

                if (source_list.Count > 0)
                {
                    // Sum divided by count, rounded to two places; for 80, 95 and 90.5 this gives
                    // 265.5 / 3 = 88.5. An empty list keeps avg at 0 and avoids dividing by zero.
                    avg = Math.Round(source_list.Sum(n => n.ProcentRozpoznania) / source_list.Count, 2);
                }

                if (ribbon.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        UpdateStatusBar(avg);
                    }));
                }
                else
                {
                    UpdateStatusBar(avg);
                }

                if (loginKnt == null) return;

                if (!Directory.Exists(loginKnt.FolderPath)) return;

                string[] filesZakup = new string[] { };
                string[] filesSprzedaz = new string[] { };

                if (Directory.Exists(client_paths.ZakupPath.TmpDirFull))
                {
                    filesZakup = Directory.GetFiles(client_paths.ZakupPath.TmpDirFull);
                }

                // The sales temp folder is counted only when the client scans sales.
                if (loginKnt.ScanSale && Directory.Exists(client_paths.SprzedazPath.TmpDirFull))
                {
                    filesSprzedaz = Directory.GetFiles(client_paths.SprzedazPath.TmpDirFull);
                }

                int count = 0;

                // The file total and list count are written only when both date editors hold a
                // value.
                if (edit_date_od.EditValue != null && edit_date_do.EditValue != null)
                {
                    count = scanDataClassBindingSource.List.Count;
                    string msgIloscFaktur = string.Format(Langs.Scan.msgInfo_12, filesZakup.Length + filesSprzedaz.Length, count);
                    SetStatusLab(msgIloscFaktur);
                }

                filesZakup = null;
                filesSprzedaz = null;
            }
            catch (Exception e)
            {
                // Any exception ends the update silently; the status bar keeps whatever was
                // already written.
                var m = e.Message;
            }
        }

        private void InfoTimer_Tick(object sender, EventArgs e)
        {
            // A new run starts only when the previous one has finished, so runs never overlap; a
            // tick that finds it busy is dropped.
            if (updateWorker.IsBusy == false)
            {
                updateWorker.RunWorkerAsync();
            }
        }

        private void FakturyView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;

            // Enter opens the focused row with EditFaktura(false); negative handles (no row) are
            // ignored.
            if (mainView.FocusedRowHandle > -1)
            {
                EditFaktura(false);
            }
        }

        protected ScanDataClass GetScanData(DaneFaktury df, MeltalixOCR.DaneFaktury.Faktura f)
        {
            // The document date starts as the OCR date read from the invoice and is replaced when
            // LoadDocumentByID finds an accounting document.
            var d = new ScanDataClass
            {
                DaneFaktury = df,
                Faktura = f,
                DataDokumentu = f.Data.DataVal,
            };

            LoadDocumentByID(d, df.IdDokProgramFK);

            return d;
        }

        protected void LoadDocumentByID(ScanDataClass d, string id)
        {
            // Only OPEN and TRANSFERRED_TO_SCANNER documents are looked up; other statuses, or an
            // id with no match, keep the OCR values.
            if (!(d.DaneFaktury.Status == DaneFakturyStatus.OPEN || d.DaneFaktury.Status == DaneFakturyStatus.TRANSFERRED_TO_SCANNER))
                return;

            var rvat = ProgramFK.GetRVatByID(id);

            if (rvat == null) return;

            d.DataWplywu = rvat.DataOperacji;
            d.DataDokumentu = rvat.DataDokumentu;
            d.NumerDokumentu = rvat.NumerDokumentu;
            d.ID_Wpis = rvat.ID;
            d.Netto = rvat.RazemNetto;
            d.Vat = rvat.RazemVat;
            d.Brutto = rvat.RazemBrutto;
            // A missing currency is shown as PLN.
            d.Waluta = rvat.Waluta != null ? rvat.Waluta.Value.ToString() : "PLN";
            d.IdKsiegowe = rvat.IdKsiegowe;

            if (rvat.Kontrahent!=null)
            {
                d.PodmiotId = rvat.Kontrahent.ID;
            }

            // Runs after all amounts and ids are copied, so it works on the accounting values.
            d.PoliczRozpocznanieInit();

            // Callers may be on a progress-dialog worker, so the grid refresh is routed through
            // Ui.
            Ui(() =>
            {
                mainView.RefreshData();
            });
        }

        protected void DownloadInvoiceDocuments(bool download_local, bool download_remote, bool eva_download)
        {
            try
            {
                // The filter and list are cleared once. Rows from the local, remote and EVA steps
                // all accumulate into the same source.
                mainView.ActiveFilterCriteria = null;

                scanDataClassBindingSource.Clear();

                if (updateWorker.IsBusy)
                {
                    // CancelAsync only requests cancellation; a status update already running may
                    // still finish.
                    updateWorker.CancelAsync();
                }

                // Blocks the calling thread in 500 ms steps until the program parameters are
                // loaded, with no time limit.
                while (program.ParamsLoaded == false) { Thread.Sleep(500); }

                // The timer stays stopped while the dialogs fill the source and is restarted after
                // the last one.
                infoTimer.Stop();

                if (download_local)
                {
                    using (var dial = new ProgressWithLogDialog("Pobieranie dokumentów", DoWork)
                    { AutoClose = true })
                        dial.ShowDialog();
                }

                if (download_remote)
                {
                    using (var dial = new ProgressWithLogDialog("Pobieranie dokumentów", DoWorkWWW)
                    { AutoClose = true })
                        dial.ShowDialog();
                }

                // The EVA download needs both the flag and a Yes in the confirmation.
                if (eva_download && CommonDialogs.MessageBoxYesNo(Langs.Scan.CzyNaPEwnoPobracDocZEva) == DialogResult.Yes)
                {
                    using (var dial = new ProgressWithLogDialog("Pobieranie dokuentów z EVA", DoWorkFromEva)
                    { AutoClose = true })
                        dial.ShowDialog();
                }

                infoTimer.Start();

                SetStatusLab(Langs.Scan.DokumentowNaLiscie + " " + scanDataClassBindingSource.Count.ToString());

                statystyka.IloscFakturDoWpr = scanDataClassBindingSource.Count;

                // FilterData is reapplied after rebinding because the filter criteria were cleared
                // at the start.
                if (mainGrid.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        mainGrid.DataSource = scanDataClassBindingSource;
                        FilterData();
                    }));
                }
                else
                {
                    mainGrid.DataSource = scanDataClassBindingSource;
                    FilterData();
                }

                // Writes any pending session changes to the database.
                Context.DbSession.Flush();
            }
            catch (Exception e)
            {
                CommonDialogs.MessageBoxError(e);
            }
        }

        void DoWork(IProgress<ProgressItem> progress, object obj)
        {
            if (loginKnt == null) return;

            // Takes the client's documents scanned between DataOd and DataDo, both days inclusive,
            // excluding WWW-type records, which come from DoWorkWWW.
            var df = Context.DbSession.Query<DaneFaktury>().Where(r => r.DataSkanowania.Value.Date >= DataOd.Date
            && r.DataSkanowania.Value.Date <= DataDo.Date && r.Kontrahent.ID == loginKnt.ID && r.DaneFakturyType != Common.Enums.DaneFakturyType.WWW).ToList();

            if (tylko_niezatwierdzone)
            {
                // Keeps only records not processed, so both false and null pass.
                df = df.Where(x => x.PrzetworzonoPlik != true).ToList();
            }

            List<int> faktura_id = new List<int>();

            if (df != null && df.Count > 0)
            {
                // One query fetches the invoice ids that have positions within the min–max ID
                // range of the loaded records, instead of one query per record. For ids 5, 9 and
                // 12 the range 5..12 also returns invoice 7, which simply never matches a row.
                int minInd = df.Min(x => x.ID);
                int maxInd = df.Max(x => x.ID);

                faktura_id = Context.DbSession.Query<PozycjeFaktury>().Where(x => x.Faktura.ID >= minInd && x.Faktura.ID <= maxInd).Select(x => x.Faktura.ID).ToList();
            }

            if (progress != null)
            {
                progress.Report(new ProgressItem
                {
                    MaxValue = df.Count,
                });
            }

            int ind = 0;

            foreach (var row in df)
            {
                ind++;

                if (progress != null)
                {
                    // Value always carries the total; the message shows the running index out of
                    // the total.
                    progress.Report(new ProgressItem
                    {
                        Value = df.Count,
                        Message = string.Format(Langs.Scan.PobieranieDokLokalnie, ind, df.Count),
                    });
                }

                // Records without XML are skipped but still advance the progress counter.
                if (!string.IsNullOrEmpty(row.Xml))
                {
                    var f = MeltalixOCR.DaneFaktury.Faktura.DeserializeXml(row.Xml);

                    var d = GetScanData(row, f);

                    if (faktura_id != null && faktura_id.Contains(row.ID))
                    {
                        d.IsPosition = true;
                    }

                    AddToSource(d);
                }
            }
            if (progress != null)
                progress.Report(new ProgressItem { IsEnd = true });
        }

        void DoWorkWWW(IProgress<ProgressItem> progress, object obj)
        {
            try
            {
                // The helper downloads remote documents and fills Faktury with OCR invoices keyed
                // to their database records; each pair becomes a grid row.
                var scan_helper = new ScanDownloaderHelper(loginKnt, Context);

                scan_helper.Download(progress);

                foreach (var d in scan_helper.Faktury)
                {
                    AddToSource(GetScanData(d.Value, d.Key));
                }
            }
            catch (Exception e)
            {
                // Errors are shown from inside the worker. The end marker is still reported
                // afterwards, so the progress dialog gets its finish signal even after a failure.
                CommonDialogs.MessageBoxError(e);
            }

            if (progress != null)
                progress.Report(new ProgressItem { IsEnd = true });
        }
    }
}
