using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Common.Konektor.View.Dialogs
{
    /// <summary>
    /// The web panels' import run: Wyślij starts it (SendClicked), the panel steps importProgress
    /// once per invoice and logs each event with AddZdarzenie.
    /// </summary>
    public class ProgressWebDialog : XtraForm
    {
        public delegate void LinkHandler(ProgressWebDialog p);

        public event LinkHandler SendClicked;

        public readonly ProgressBar importProgress = new ProgressBar { Dock = DockStyle.Top, Height = 24, Step = 1 };
        private readonly ListBox log = new ListBox { Dock = DockStyle.Fill };

        public ProgressWebDialog(int count)
        {
            Text = "Import dokumentów";
            ClientSize = new System.Drawing.Size(520, 320);
            StartPosition = FormStartPosition.CenterParent;
            importProgress.Maximum = count;
            var send = new Button { Text = "Wyślij", Dock = DockStyle.Bottom };
            send.Click += (s, e) => { send.Enabled = false; SendClicked?.Invoke(this); };
            Controls.Add(log);
            Controls.Add(importProgress);
            Controls.Add(send);
        }

        public void AddZdarzenie(string zdarzenie)
        {
            log.Items.Add(zdarzenie);
        }
    }
}
