using Common.Core.Items;
using Common.UI;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Common.Core.View.Dialogs
{
    /// <summary>
    /// Runs a work in the background while showing its progress and the messages it reports. With
    /// AutoClose the dialog closes when the work ends without an error: it stays open, its log to
    /// be read, after a report of an error or a final report with a message (such as nothing to
    /// do); a work that throws has its error shown.
    /// </summary>
    public class ProgressWithLogDialog : XtraForm
    {
        private readonly Action<IProgress<ProgressItem>, object> work;
        private readonly object option;
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 24 };
        private readonly ListBox log = new ListBox { Dock = DockStyle.Fill };
        private readonly Button closeButton = new Button { Text = "Zamknij", Dock = DockStyle.Bottom, Enabled = false, DialogResult = DialogResult.OK };

        public bool AutoClose { get; set; }

        private bool reported;

        public ProgressWithLogDialog(string title, Action<IProgress<ProgressItem>, object> work) : this(title, work, null)
        {
        }

        public ProgressWithLogDialog(string title, Action<IProgress<ProgressItem>, object> work, object option)
        {
            this.work = work;
            this.option = option;
            Text = title;
            Size = new Size(520, 320);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(log);
            Controls.Add(progressBar);
            Controls.Add(closeButton);
        }

        protected void SetMaxValue(int max)
        {
            progressBar.Maximum = Math.Max(max, 1);
        }

        private void Report(ProgressItem p)
        {
            if (p.MaxValue > 0) SetMaxValue(p.MaxValue);
            progressBar.Value = Math.Min(Math.Max(p.Value, 0), progressBar.Maximum);
            if (!string.IsNullOrEmpty(p.Message)) log.Items.Add(p.Message);
            reported |= p.IsError || (p.IsEnd && !string.IsNullOrEmpty(p.Message));
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var progress = new Progress<ProgressItem>(Report);
            new Thread(() =>
            {
                Exception error = null;
                try
                {
                    RunWork(progress, option);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                BeginInvoke((MethodInvoker)(() => Finish(error)));
            }) { IsBackground = true }.Start();
        }

        protected virtual void RunWork(IProgress<ProgressItem> progress, object option)
        {
            work(progress, option);
        }

        private void Finish(Exception error)
        {
            closeButton.Enabled = true;
            if (AutoClose && error == null && !reported) Close();
            if (error != null) CommonDialogs.MessageBoxError(error);
        }
    }
}
