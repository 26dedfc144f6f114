/*
 * Loads invoice records into a grid's binding source from several downloaders, sets up the session
 * when a client logs in, and writes edited invoices back through the NHibernate session.
 * InitLoginParameters sets the state the other methods read (loginKnt, program, the date editors,
 * the mode flags and the statystyka row), so it has to run before any download or commit. Each
 * downloader builds ScanDataClass rows with GetScanData and passes them to AddToSource, which sets
 * the contractor status and adds the row on the grid's thread. CommitFvat saves the invoice and
 * the statistics row in one transaction, then may open an acceptance dialog and send EDI XML after
 * the commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Forms;
using Common.Core.Items;
using Common.Core.View.Dialogs;
using Common.Core.View.Views;
using Common.Enums;
using Common.Scan.Classes;
using Common.Scan.Helpers;
using Common.UI;
using DevExpress;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Meltalix.DB;
using Meltalix.Lang;
using Meltalix.Logic;
using NHibernate;
using NHibernate.Linq;

namespace Common.Scan.View.Modules
{
    public partial class ScanPanelBase : Common.Core.View.Views.BaseGridFkView
    {
        #region Props

        /// <summary>
        /// Statistics row created by AddStatystykaItem at login; CommitFvat raises its counters and
        /// working time and saves it in the same transaction as each invoice.
        /// </summary>
        protected Meltalix.DB.Model.Statystyki statystyka;
        protected System.Diagnostics.Stopwatch stop_watch;
        protected bool faster_input;
        protected ClientMainPathGenerator client_paths;

        private System.Diagnostics.Stopwatch logout_timer;
        private DevExpress.XtraBars.BarEditItem edit_date_od;
        private DevExpress.XtraBars.BarEditItem edit_date_do;
        protected Common.Core.Items.ScanViewerSettings scanViewerSettings;
        private bool tylko_niezatwierdzone;
        protected bool correction_mode;
        protected bool zakupSprzedazZlozony;
        private bool alert_correction_show;
        protected bool isEODMode;
        protected bool odwzorowanie_kategorii;
        private readonly RozliczenieKBCore rozliczenieKbCore;
        private bool dodajSkanDoFK;
        private System.Windows.Forms.BindingSource scanDataClassBindingSource;
        private DevExpress.XtraEditors.LabelControl statusLabel;
        protected DevExpress.XtraEditors.ComboBoxEdit typDocEdit;
        protected System.Windows.Forms.Timer infoTimer;
        private BarStaticItem loginStatuaLabel;
        private BarStaticItem trybyLabel;
        private BarButtonItem opcjeInfoItemBtn;


        /// <summary>
        /// These casts need EditValue to hold a DateTime; InitLoginParameters assigns both editors
        /// from the login options.
        /// </summary>
        protected DateTime DataOd => (DateTime)edit_date_od.EditValue;
        protected DateTime DataDo => (DateTime)edit_date_do.EditValue;

        #endregion

        #region Downloader

        protected DateTime okres_roboczy;
        protected string NIP_Firmy;
        protected string default_rejestr;

        /// <summary>
        /// Progress callback that re-downloads the client's records in the DataOd..DataDo range
        /// through the external API, one invoice at a time; any exception ends the loop and is
        /// shown, while invoices already committed by AddInvoiceFromEva stay saved.
        /// </summary>
        private void DoWorkFromEva(IProgress<ProgressItem> progress, object obj)
        {
            try
            {
                if (progress != null)
                    progress.Report(new ProgressItem { Value = 0, Message = Common.Scan.Langs.Scan.ZaczynamDzialanie });

                // The filter runs as a database query for this client, type Sprzedazowa and only
                // the three API statuses; ToList loads the results so the loop can index them.
                List<Meltalix.DB.Model.DaneFaktury> items = Context.DbSession.Query<Meltalix.DB.Model.DaneFaktury>().Where(r =>
                        r.DataSkanowania >= DataOd &&
                        r.DataSkanowania <= DataDo &&
                        r.Kontrahent.ID == loginKnt.ID && r.DaneFakturyType == DaneFakturyType.Sprzedazowa &&
                        ((r.Status == DaneFakturyStatus.PobranoPrzezApiEva) ||
                        (r.Status == DaneFakturyStatus.BladPobraniaZApiEva) ||
                        (r.Status == DaneFakturyStatus.PobranieZApi)))
                        .ToList();

                if (tylko_niezatwierdzone)
                {
                    items = items.Where(x => x.Status != DaneFakturyStatus.Zatwierdzono).ToList();
                }

                // MaxValue is reported before the loop so the later Value reports, which run from
                // 1 to items.Count, fill the bar exactly.
                if (progress != null)
                    progress.Report(new ProgressItem { MaxValue = items.Count });

                // The per-second labour cost is read once and reused for every invoice in the
                // loop.
                var koszt_pracy = Core.Calculators.GetKosztPracyEvaSek(Context.DbSession);

                var api = new Meltalix.Business.ExternalApi.EvaAPI(Context.Licencja.ServiceEvaUrl);
                // One login before the loop; every DownloadInvoiceImmediately call below uses this
                // same client.
                api.Login(Meltalix.App.MobConstants.EvaApiUser, Meltalix.App.MobConstants.EvaApiPassword);
                for (int i = 0; i < items.Count; i++)
                {
                    if (progress != null)
                        progress.Report(new ProgressItem { Value = (i + 1), Message = string.Format(Common.Scan.Langs.Scan.PobieranieDokLokalnie, i + 1, items.Count) });

                    AddInvoiceFromEva(items[i], api, koszt_pracy);
                }

                if (progress != null)
                    progress.Report(new ProgressItem { Message = Common.Scan.Langs.Scan.PobieranieZBazyMeltalix, IsEnd = true });
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }
        }

        /// <summary>
        /// Each invoice gets its own transaction: it is switched to type Zakupowa, its Xml, status
        /// and times are replaced from the API result, and the labour cost is added. If the
        /// download or deserialization throws, the transaction is disposed without commit and the
        /// exception reaches DoWorkFromEva's catch.
        /// </summary>
        private void AddInvoiceFromEva(Meltalix.DB.Model.DaneFaktury df, Meltalix.Business.ExternalApi.EvaAPI api, decimal kosz_sek)
        {
            using (var transaction = Context.DbSession.BeginTransaction())
            {
                df.DaneFakturyType = DaneFakturyType.Zakupowa;
                var api_corr_xml = api.DownloadInvoiceImmediately(df.WebIndeks);
                df.Xml = api_corr_xml.CorrectXml;
                // The API returns a numeric status that is cast straight to the enum.
                df.Status = (DaneFakturyStatus)api_corr_xml.Status;
                df.OcrTime = api_corr_xml.OcrTime;
                df.WorkingTimeBySpr = api_corr_xml.WorkingTime;
                // Adds to the existing cost rather than replacing it, e.g. 1.00 already stored
                // plus a computed 2.50 leaves 3.50.
                df.KosztPracowniczy += Core.Calculators.PoliczKosztPracy(kosz_sek, api_corr_xml.WorkingTime);

                var obj = MeltalixOCR.DaneFaktury.Faktura.DeserializeXml(df.Xml);
                // The row is added to the grid before Update and Commit, so it is already shown
                // even if the commit fails.
                AddToSource(GetScanData(df, obj));
                this.Context.DbSession.Update(df);

                transaction.Commit();
            }
        }

        /// <summary>
        /// obj must be a PobierzZKsefOption; any other object makes the cast throw, which the catch
        /// shows. Closing the date dialog without OK returns and adds nothing.
        /// </summary>
        private void DoWorkKsef(IProgress<ProgressItem> progress, object obj)
        {
            try
            {
                Common.Scan.Items.PobierzZKsefOption opt = (Common.Scan.Items.PobierzZKsefOption)obj;

                var dlg = new DateRangeDialog();
                dlg.SetDefault(DataOd, DataDo);
                if (dlg.ShowDialog() != DialogResult.OK) return;

                var hlp = new KsefDownloaderHelper(loginKnt, Context);
                hlp.Download(progress, dlg.DateRange.Start, dlg.DateRange.End, opt.KsefInvoiceType);

                // Each entry's key is the parsed invoice and its value the record, so they are
                // passed to GetScanData as value, key.
                foreach (var item in hlp.Faktury)
                {
                    AddToSource(GetScanData(item.Value, item.Key));
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }
        }

        /// <summary>
        /// Unlike the KSeF download, this clears the grid first, so it then shows only invoices
        /// from the chosen range; it has no catch, so exceptions go to the progress dialog that
        /// runs it.
        /// </summary>
        private void DownloadBrarotecWgDat(IProgress<ProgressItem> progress, object obj)
        {
            var dlg = new DateRangeDialog();
            dlg.SetDefault(DataOd, DataDo);
            if (dlg.ShowDialog() != DialogResult.OK) return;

            scanDataClassBindingSource.Clear();

            var hlp = new ScanDownloaderHelper(loginKnt, Context);
            hlp.Download(progress, dlg.DateRange);

            foreach (var item in hlp.Faktury)
            {
                AddToSource(GetScanData(item.Value, item.Key));
            }
        }

        private void DownloadByDatesItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Runs DownloadBrarotecWgDat inside the progress dialog with a null state object;
            // AutoClose closes the dialog when the work ends.
            using (var dlg = new ProgressWithLogDialog("Pobieranie dokumentów", DownloadBrarotecWgDat, null) { AutoClose = true })
            {
                dlg.ShowDialog();
            }
        }

        #endregion

        /// <summary>
        /// Copies the login options into the panel's fields, resolves the client and stops with
        /// LogoutFk if the client is missing or incomplete; timers, dates, statistics and the first
        /// load start only after both checks pass.
        /// </summary>
        protected void InitLoginParameters(Meltalix.Data.Items.LoginFkDialogResult opt)
        {
            default_rejestr = string.Empty;
            alert_correction_show = false;
            program = opt.ProgramFK;
            correction_mode = opt.TrybPoprawiania;
            zakupSprzedazZlozony = opt.ZakupSprzedazZlozona;
            odwzorowanie_kategorii = opt.OdwzorowanieKategorii;
            typDocEdit.SelectedItem = opt.TypDokumentu;
            faster_input = opt.FasterInput;
            isEODMode = opt.EodMode;

            NIP_Firmy = program.Firma.NIP;
            // The client is found by the accounting program's company name; a null result means
            // there is no matching database entry and the login is abandoned.
            loginKnt = Meltalix.DB.DataLoaders.GetClient(Context.DbSession, program.Firma.NazwaProgramFK);
            dodajSkanDoFK = opt.DodajSkanyDoFK;

            if (loginKnt == null)
            {
                CommonDialogs.MessageBoxInfo(MainLang.customer_no_database);
                LogoutFk();
                return;
            }

            string missing;
            // On failure missing holds the list of absent data, shown between the two message
            // parts.
            if (!KlientHelper.CheckClientMustBeParams(Context, opt.OkresRoboczy, loginKnt, out missing))
            {
                CommonDialogs.MessageBoxInfo(MainLang.AbyMocSieZalogowacUzupelnijNastepujaceDane + "\n" + missing +
                    "\n" + MainLang.AbyMocSieZalogowacUzupelnijNastepujaceDane2);
                LogoutFk();
                return;
            }

            this.client_paths = new ClientMainPathGenerator(loginKnt);
            // Reset before Start so the working stopwatch counts only from this login.
            this.stop_watch.Reset();
            this.stop_watch.Start();
            this.logout_timer.Start();
            this.infoTimer.Start();
            // From here on DataOd and DataDo return this login's range.
            edit_date_od.EditValue = opt.DataOd;
            edit_date_do.EditValue = opt.DataDo;
            this.okres_roboczy = opt.OkresRoboczy;
            this.rozliczenieKbCore.IsRozliczKB = opt.RozliczenieKB;
            this.tylko_niezatwierdzone = opt.Niezatwierdzone;

            EnableDisableControls(false);
            // Needs program set above, since the row stores program.Firma.NIP, and must run before
            // any CommitFvat, which increments statystyka.
            AddStatystykaItem();
            DownloadInvoiceDocuments(true, true, false);
            loginStatuaLabel.Caption = Common.Scan.Langs.Scan.Firma + " " + program.Firma.NazwaProgramFK + " [NIP: " + program.Firma.NIP + "]";

            if (this.isEODMode)
            {
                this.ShowInfoLabel("UWAGA - Tryb poprawiania + EOD aktywne");
            }

            if (opt.RozliczenieKB)
            {
                this.trybyLabel.Caption = "Tryb rozl. KB";
            }

            this.GetClientErrors();
            this.CheckFakturyOnline();
            this.ShowInfoToolTip(opt);

            // Writes the four main option flags to the context log as one line separated by
            // vertical bars.
            this.Context.AddLog($"Parametry: " +
                $"Tryb poprawiania: {opt.TrybPoprawiania}|" +
                $"EOD: {opt.EodMode}|" +
                $"Dodaj skany do FK: {opt.DodajSkanyDoFK}|" +
                $"Rozliczenie KB: {opt.RozliczenieKB}");
        }

        /// <summary>
        /// Builds the options button tooltip from five flags, each shown as TAK or NIE.
        /// </summary>
        private void ShowInfoToolTip(Meltalix.Data.Items.LoginFkDialogResult opt)
        {
            DevExpress.Utils.ToolTipItem item = new DevExpress.Utils.ToolTipItem
            {
                Text = $"Opcje:\r\n" +
                $"Rozliczaj KB: " + (opt.RozliczenieKB ? "TAK" : "NIE") + "\r\n" +
                $"Tryb poprawiania: " + (opt.TrybPoprawiania ? "TAK" : "NIE") + "\r\n" +
                $"EOD: " + (opt.EodMode ? "TAK" : "NIE") + "\r\n" +
                $"Dodaj skany do FK: " + (opt.DodajSkanyDoFK ? "TAK" : "NIE") + "\r\n" +
                $"Niezatwierdzone: " + (opt.Niezatwierdzone ? "TAK" : "NIE")
            };
            DevExpress.Utils.SuperToolTip superToolTip = new DevExpress.Utils.SuperToolTip();
            superToolTip.Items.Add(item);
            opcjeInfoItemBtn.SuperTip = superToolTip;
        }

        /// <summary>
        /// Saves a new statistics row with both counters at zero and login and logout times both
        /// set to now; CommitFvat moves the logout time forward on each commit.
        /// </summary>
        private void AddStatystykaItem()
        {
            using (var transaction = Context.DbSession.BeginTransaction())
            {
                statystyka = new Meltalix.DB.Model.Statystyki
                {
                    IloscFakturWprowadzonych = 0,
                    IloscFakturPoprawionych = 0,
                    Kontrahent = program.Firma.NIP,
                    User = Context.LoginUser.Name,
                    CzasLogowania = DateTime.Now,
                    CzasWylogowania = DateTime.Now,
                    Typ = TypStatystyk.Wprowadzanie
                };
                Context.DbSession.Save(statystyka);

                transaction.Commit();
            }
        }

        /// <summary>
        /// Stops the caller's stopwatch first so the time stored for this invoice ends at the
        /// commit; its elapsed time goes into the record and into the working time.
        /// </summary>
        public void CommitFvat(Common.Scan.Classes.CommitFvatItem commit_item, string defaultRejestr, System.Diagnostics.Stopwatch sw)
        {
            this.default_rejestr = defaultRejestr;

            sw.Stop();
            var data = commit_item.Data;
            this.scanViewerSettings = commit_item.ScanViewerSettings;
            using (var transaction = Context.DbSession.BeginTransaction())
            {
                // The excluded branch only flags the record as not to be posted and as processed;
                // it leaves Xml, counters, working time and grid focus unchanged.
                if (commit_item.NieDoKsiegowania)
                {
                    data.DaneFaktury.NieKsiegowac = true;
                    data.DaneFaktury.Status = DaneFakturyStatus.ExcludeFromPrinting;
                    data.DaneFaktury.PrzetworzonoPlik = true;
                }
                else
                {
                    // The previous Xml is kept in NewXml before being overwritten with the
                    // serialized new invoice.
                    data.DaneFaktury.NewXml = data.DaneFaktury.Xml;
                    data.DaneFaktury.Xml = MeltalixOCR.DaneFaktury.Faktura.SerializeObject(commit_item.FaktutaNew);
                    if (this.correction_mode)
                    {
                        data.DaneFaktury.Status = DaneFakturyStatus.CorrectMode;
                        data.DaneFaktury.Poprawil = this.Context.LoginUser.ID;
                        data.DaneFaktury.DataPoprawienia = DateTime.Now;
                        // Convert.ToInt32 rounds the milliseconds to the nearest whole number,
                        // e.g. 1234.6 ms is stored as 1235.
                        data.DaneFaktury.CzasPoprawiania = Convert.ToInt32(sw.Elapsed.TotalMilliseconds);
                        statystyka.IloscFakturPoprawionych = statystyka.IloscFakturPoprawionych + 1;
                        // Sets the EOD status only when none exists, so a record that already has
                        // one keeps it.
                        if (this.isEODMode && !data.DaneFaktury.StatusEOD.HasValue)
                        {
                            data.DaneFaktury.StatusEOD = Meltalix.DB.EODStatus.NotVerified;
                        }
                    }
                    else
                    {
                        // A record last saved in correction mode becomes SttorZatwierdzono; any
                        // other becomes Zatwierdzono.
                        data.DaneFaktury.Status = data.DaneFaktury.Status == DaneFakturyStatus.CorrectMode ? DaneFakturyStatus.SttorZatwierdzono : DaneFakturyStatus.Zatwierdzono;
                        data.DaneFaktury.Zatwierdzil = this.Context.LoginUser.Name;
                        data.DaneFaktury.DataZatwierdzenia = DateTime.Now;
                        data.DaneFaktury.CzasWprowadzenia = Convert.ToInt32(sw.Elapsed.TotalMilliseconds);
                        statystyka.IloscFakturWprowadzonych = statystyka.IloscFakturWprowadzonych + 1;
                    }
                    data.Faktura = commit_item.FaktutaNew;
                    data.KontrahentStatus = 1;
                    if (this.Context.LoginUser != null) data.DaneFaktury.User = this.Context.LoginUser;

                    // Adds this invoice's elapsed time to the stored working time string.
                    this.statystyka.EfektywnyCzasPracy = this.AddEfektywnyCzasPracy(sw.Elapsed);
                    // Moves focus one row down after a save, so the next row is ready to edit.
                    if (this.mainView.FocusedRowHandle != this.mainView.RowCount)
                    {
                        this.mainView.FocusedRowHandle += 1;
                    }
                }
                statystyka.CzasWylogowania = DateTime.Now;
                Context.DbSession.Update(data.DaneFaktury);
                Context.DbSession.Update(statystyka);
                transaction.Commit();
            }

            //Dodanie Schematu Akceptacji
            if (this.isEODMode && data.DaneFaktury.StatusEOD == Meltalix.DB.EODStatus.NotVerified)
            {
                this.DodajSchematAkceptacjiEOD(data.DaneFaktury);
            }

            if (commit_item.Edit)
                CommonDialogs.MessageBoxInfo(Common.Scan.Langs.Scan.ZmienionoDaneFaktury);

            // The EDI send happens after the commit, so a failure here is shown but the saved
            // invoice stays; records marked Local are not sent.
            try
            {
                if (!data.DaneFaktury.Local)
                    SendEdiXml(commit_item.EdiXML, data.DaneFaktury.WebIndeks);
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }
        }

        private void DodajSchematAkceptacjiEOD(Meltalix.DB.Model.DaneFaktury df)
        {
            var dlg = new Common.Scan.View.Dialogs.PrzypiszSchematEODDialog(df);
            dlg.Context = this.Context;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Walks forward from the focused row, moving focus with it, and opens the first row not
        /// yet processed; if none is found, focus ends on the last row and nothing opens.
        /// </summary>
        private void OpenNext()
        {
            int row_handle = this.mainView.FocusedRowHandle;
            // Negative handles, such as group rows, stop the search at once.
            if (row_handle < 0 || row_handle == this.mainView.RowCount) return;

            for (int i = row_handle; i < this.mainView.RowCount; i++)
            {
                ScanDataClass row = this.mainView.GetRow(i) as ScanDataClass;
                this.mainView.FocusedRowHandle = i;
                // A row whose PrzetworzonoPlik flag is unset counts as not processed.
                if (row != null && (row.DaneFaktury.PrzetworzonoPlik != true))
                {
                    this.EditFaktura(false);
                    return;
                }
            }
        }

        #region Add items

        /// <summary>
        /// Sets the label text on the label's own thread when called from another thread.
        /// </summary>
        private void SetStatusLab(string v)
        {
            if (this.statusLabel.InvokeRequired)
            {
                this.statusLabel.Invoke((MethodInvoker)(() => this.statusLabel.Text = v));
            }
            else
            {
                this.statusLabel.Text = v;
            }
        }

        /// <summary>
        /// Gives the row a contractor status before adding it: 2 when the invoice's contractor has
        /// FlagaNip unset, otherwise 1 or 0 from UpdateStatusKnt. Invoke blocks until the grid's
        /// thread has added the row.
        /// </summary>
        private void AddToSource(ScanDataClass sdc)
        {
            if (!sdc.Faktura.Kontrahent.FlagaNip)
            {
                sdc.KontrahentStatus = 2;
            }
            else
            {
                UpdateStatusKnt(sdc);
            }

            if (this.mainGrid.InvokeRequired)
            {
                this.mainGrid.Invoke((MethodInvoker)(() => this.scanDataClassBindingSource.Add(sdc)));
            }
            else
            {
                scanDataClassBindingSource.Add(sdc);
            }
        }

        /// <summary>
        /// Compares NIPs with hyphens removed, trimming only the program's list, e.g. an invoice
        /// NIP 123-456-78-90 matches a list entry "1234567890 " and gives status 1; no match gives
        /// 0.
        /// </summary>
        private void UpdateStatusKnt(ScanDataClass sdc)
        {
            sdc.KontrahentStatus = Convert.ToInt32(
                    this.program.KontrahenciList.Any(q => q.NIP.Replace("-", "").Trim().Equals(sdc.Faktura.Kontrahent.NIP.Replace("-", "")))
                );
        }

        /// <summary>
        /// Gives every grid row with the same hyphen-free NIP the same status, so several invoices
        /// from one contractor change together.
        /// </summary>
        private void UpdateStatusKntByNip(ScanDataClass sdc)
        {
            var nip = sdc.Faktura.Kontrahent.NIP.Replace("-", "");
            var items_grid = this.scanDataClassBindingSource.List.Cast<ScanDataClass>().Where(a => a.Faktura.Kontrahent.NIP.Replace("-", "") == nip);
            var statu = Convert.ToInt32(this.program.KontrahenciList.Any(q => q.NIP.Replace("-", "").Trim().Equals(nip)));
            items_grid.ToList().ForEach(a => a.KontrahentStatus = statu);
        }

        #endregion Add items

        #region Other

        /// <summary>
        /// Downloads the selected row's invoice again by its web index into the same record; errors
        /// are shown rather than thrown.
        /// </summary>
        private void DownloadFileAgain()
        {
            var item = GetSelectedRow();
            if (item == null) return;
            try
            {
                new ScanDownloaderHelper(loginKnt, Context).DownloadOneInvoiceAgain(item.DaneFaktury.WebIndeks, item.DaneFaktury);
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex);
            }
        }

        /// <summary>
        /// Working time is stored as a TimeSpan string and summed, e.g. stored 00:10:00 plus
        /// 00:02:30 gives 00:12:30; an empty value starts from the given time, and TimeSpan.Parse
        /// throws if the stored text is not a valid time span.
        /// </summary>
        private string AddEfektywnyCzasPracy(TimeSpan time)
        {
            if (statystyka == null) return TimeSpan.Zero.ToString();
            if (string.IsNullOrEmpty(this.statystyka.EfektywnyCzasPracy))
            {
                return time.ToString();
            }
            return (TimeSpan.Parse(this.statystyka.EfektywnyCzasPracy) + time).ToString();
        }

        private void FakturyView_RowClick(object sender, RowClickEventArgs e)
        {
            // Clicks on rows with negative handles are ignored; only a left double click on a data
            // row opens the editor.
            if (e.RowHandle < 0) return;
            if (e.Clicks == 2 && e.Button == MouseButtons.Left)
                EditFaktura(false);
        }

        #endregion Other
        /// <summary>
        /// Saves the popup's text as the selected record's note in its own transaction; a null
        /// value or no selected row saves nothing, and any exception is discarded without a
        /// message.
        /// </summary>
        private void NotatkaItem_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (e.Value == null) return;
            try
            {
                using (var transaction = Context.DbSession.BeginTransaction())
                {
                    var df = this.GetSelectedRow();
                    if (df == null) return;
                    df.DaneFaktury.Notatka = e.Value.ToString();
                    this.Context.DbSession.Update(df.DaneFaktury);
                    transaction.Commit();
                }
            }
            catch { }
        }
    }
}
