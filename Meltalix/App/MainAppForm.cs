namespace Meltalix.App
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Antidatum;
    using Common.Core.View.Views;
    using Meltalix.Business;

    /// <summary>
    /// Main window of the program: one page for each module, which makes its own ribbon; a
    /// module's AfterLoad runs once the window is shown.
    /// </summary>
    public partial class MainAppForm : Form
    {
        public MainAppForm(ContextApp context)
        {
            Text = MobConstants.APPLICATION_NAME;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 700);
            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(fkApiBtn);
            Controls.Add(modulesTab);
            Controls.Add(statusStrip);
            AddModules(context);

            watchdog.Init(typeof(InfoDialog));
            watchdog.NoActionEvent += (s, e) =>
            {
                if (e.CloseApp)
                {
                    BeginInvoke(new Action(Close));
                }
            };
            Shown += (s, e) =>
            {
                watchdog.Start();
                // Shown runs outside the message loop: a module's error goes to the program's handler here.
                modules.ForEach(m =>
                {
                    try
                    {
                        m.AfterLoad();
                    }
                    catch (Exception ex)
                    {
                        Application.OnThreadException(ex);
                    }
                });
            };
            FormClosed += (s, e) => watchdog.Stop();
        }

        readonly AntidatumMain watchdog = new AntidatumMain();

        readonly ToolStripStatusLabel fkApiBtn = new ToolStripStatusLabel("API programu FK") { Visible = false };

        readonly TabControl modulesTab = new TabControl { Dock = DockStyle.Fill };

        readonly List<BaseGridFkView> modules = new List<BaseGridFkView>();

        /// <summary>
        /// Creates the modules with AddModule; written where the modules are built.
        /// </summary>
        partial void AddModules(ContextApp context);

        void AddModule(BaseGridFkView module, string name, ContextApp context)
        {
            module.Context = context;
            module.Dock = DockStyle.Fill;
            module.CreateMenu(name);
            var page = new TabPage(name);
            page.Controls.Add(module);
            modulesTab.TabPages.Add(page);
            modules.Add(module);
        }

        /// <summary>
        /// Shows whether the accounting program's local API service runs.
        /// </summary>
        public void SetFkApiBtnVisible(bool visible)
        {
            fkApiBtn.Visible = visible;
        }
    }
}
