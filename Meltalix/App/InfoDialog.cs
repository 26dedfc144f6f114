namespace Meltalix.App
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Antidatum.Interfaces;

    /// <summary>
    /// Asks the inactive user to confirm being present; unanswered, it closes after CloseSeconds
    /// and the program is closed.
    /// </summary>
    public class InfoDialog : Form, IInfoDialog
    {
        private readonly Label info = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Timer countdown = new Timer { Interval = 1000 };
        private int left;

        public InfoDialog()
        {
            Text = MobConstants.APPLICATION_NAME;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 160);
            // The button's DialogResult closes the modal dialog as OK, and AcceptButton lets Enter
            // press it.
            var ok = new Button { Text = "Jestem", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(info);
            Controls.Add(ok);
            AcceptButton = ok;
            countdown.Tick += (s, e) =>
            {
                // The counter drops before the check, so with CloseSeconds 60 the first tick shows
                // 59 and the 60th tick closes the dialog as Cancel, which leaves UserCommit false.
                if (--left <= 0)
                {
                    DialogResult = DialogResult.Cancel;
                }

                ShowLeft();
            };
        }

        public int CloseSeconds { get; set; } = 60;

        public bool UserCommit { get; private set; }

        public void ShowDlg()
        {
            // The watchdog asks from its timer's thread; the dialog is shown on the main window's.
            var owner = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != this);
            // With no other open form, or when already on the owner's thread, the dialog is shown
            // on the calling thread.
            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(new Action(Ask));
            }
            else
            {
                Ask();
            }
        }

        private void Ask()
        {
            // Reset on every showing so that a repeated question starts the full countdown again.
            left = CloseSeconds;
            ShowLeft();
            countdown.Start();
            UserCommit = ShowDialog() == DialogResult.OK;
            // Stopped once ShowDialog returns, whether by OK or by timeout, so no tick runs while
            // the dialog is hidden.
            countdown.Stop();
        }

        private void ShowLeft()
        {
            info.Text = $"Brak aktywności. Program zostanie zamknięty za {left} s.";
        }
    }
}
