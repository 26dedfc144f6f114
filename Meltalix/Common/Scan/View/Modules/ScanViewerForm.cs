using Common.Scan.Classes;
using Common.Scan.ViewControl;
using DevExpress.XtraEditors;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Common.Scan.View.Modules
{
    /// <summary>
    /// The document window: a scanned document in the chosen program's posting control. Zapisz saves
    /// the entry in the program and commits the checked invoice in the module; a posted document is
    /// shown read-only.
    /// </summary>
    public class ScanViewerForm : XtraForm
    {
        private readonly ScanPanelBase panel;
        private readonly ScanDataClass data;
        private readonly CoreView view;
        private readonly Stopwatch stopwatch = new Stopwatch();

        public ScanViewerForm(ScanPanelBase panel, ScanDataClass data, CoreView view)
        {
            this.panel = panel;
            this.data = data;
            this.view = view;
            Text = data.Faktura.NrFaktury.NrFaktury + " " + data.Faktura.Kontrahent.Nazwa;
            Width = 800;
            Height = 980;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
            // Zapisz is enabled only while the document has no ID in the program.
            var zapiszButton = new SimpleButton { Text = "Zapisz", Dock = DockStyle.Right, Width = 100, Enabled = string.IsNullOrEmpty(data.DaneFaktury.IdDokProgramFK) };
            var anulujButton = new SimpleButton { Text = "Anuluj", Dock = DockStyle.Right, Width = 100, DialogResult = DialogResult.Cancel };
            zapiszButton.Click += (s, e) => Zapisz();
            buttons.Controls.Add(zapiszButton);
            buttons.Controls.Add(anulujButton);
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            Controls.Add(buttons);
            // Esc closes the window as Anuluj does.
            CancelButton = anulujButton;

            var control = (ICoreControl)view;
            view.DaneFaktury = data.DaneFaktury;
            view.InitView(new Common.Scan.Items.ScanViewParams { Context = panel.Context, DaneFaktury = data.DaneFaktury });
            view.Context = panel.Context;
            // Data sources load before the scan or the posted entry is put into the control.
            control.LoadDataSources();
            // An unposted document is filled from the scan, a posted one from the program.
            if (string.IsNullOrEmpty(data.DaneFaktury.IdDokProgramFK))
                control.SetScanSource(data.Faktura);
            else
                control.GetDataFromFK(data.DaneFaktury);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ((ICoreControl)view).AfterShow();
            // The work time counts from the moment the window shows and goes to CommitFvat.
            stopwatch.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ((ICoreControl)view).OnClose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Saves the entry in the program, then commits the invoice as approved.
        /// </summary>
        public bool Zapisz()
        {
            var control = (ICoreControl)view;
            // NewDocument runs only after CheckForm passes; if either fails, nothing is committed
            // and the window stays open.
            if (!control.CheckForm() || !control.NewDocument())
                return false;
            // Commits only after the entry is saved in the program.
            panel.CommitFvat(view.GetCommitItem(data), control.DefaultRejestr, stopwatch);
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}
