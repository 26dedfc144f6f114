namespace Meltalix.App
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Antidatum;

    /// <summary>
    /// Main window of the program; the modules are placed in it.
    /// </summary>
    public class MainAppForm : Form
    {
        public MainAppForm()
        {
            Text = MobConstants.APPLICATION_NAME;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 700);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(fkApiBtn);
            Controls.Add(statusStrip);

            watchdog.Init(typeof(InfoDialog));
            watchdog.NoActionEvent += (s, e) =>
            {
                if (e.CloseApp)
                {
                    BeginInvoke(new Action(Close));
                }
            };
            Shown += (s, e) => watchdog.Start();
            FormClosed += (s, e) => watchdog.Stop();
        }

        readonly AntidatumMain watchdog = new AntidatumMain();

        readonly ToolStripStatusLabel fkApiBtn = new ToolStripStatusLabel("API programu FK") { Visible = false };

        /// <summary>
        /// Shows whether the accounting program's local API service runs.
        /// </summary>
        public void SetFkApiBtnVisible(bool visible)
        {
            fkApiBtn.Visible = visible;
        }
    }
}
