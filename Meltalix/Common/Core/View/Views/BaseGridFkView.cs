using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.DB.Model;
using System;
using System.Windows.Forms;

namespace Common.Core.View.Views
{
    /// <summary>
    /// A module of the main window: its own ribbon page, a grid of its rows and a status bar. The
    /// ribbon's first group logs in to the accounting program (the module's LoginFK), logs out,
    /// changes the company and reloads; the module adds its own groups in CreateMenu. Until a login
    /// only the login item is enabled.
    /// </summary>
    public class BaseGridFkView : XtraUserControl
    {
        protected RibbonControl ribbon;
        protected RibbonStatusBar ribbonStatusBar;
        protected GridControl mainGrid;
        protected GridView mainView;
        protected BarButtonItem loginItem;
        private BarButtonItem logoutItem;
        private BarButtonItem changeFirmItem;
        private BarButtonItem reloadItem;
        private readonly RibbonPage page = new RibbonPage();

        /// <summary>
        /// The accounting program the module is logged in to; null before a login.
        /// </summary>
        protected IProgramFKClass program;
        /// <summary>
        /// The client whose company the program is logged in to.
        /// </summary>
        protected Kontrahenci loginKnt;

        public ContextApp Context { get; set; }
        public string HelpUrl { get; set; } = string.Empty;
        public IProgramFKClass ProgramFK => program;

        public BaseGridFkView()
        {
            ribbon = new RibbonControl();
            ribbon.BeginInit();
            ribbon.Pages.Add(page);
            ribbonStatusBar = new RibbonStatusBar { Dock = DockStyle.Bottom };
            mainView = new GridView();
            mainGrid = new GridControl { Dock = DockStyle.Fill, MainView = mainView };
            mainView.RowClick += (s, e) => RowClick();
            Controls.Add(mainGrid);
            Controls.Add(groupControl1);
            groupControl1.ControlAdded += (s, e) => groupControl1.Visible = true;
            Controls.Add(ribbonStatusBar);
            Controls.Add(ribbon);
        }

        /// <summary>
        /// A new group at the end of the module's ribbon page.
        /// </summary>
        protected RibbonPageGroup CreateGroup(string caption)
        {
            var group = new RibbonPageGroup { Text = caption };
            page.Groups.Add(group);
            return group;
        }

        protected BarButtonItem CreateButtonItem(string caption, RibbonPageGroup group, int imageIndex, ItemClickEventHandler click = null)
        {
            var item = new BarButtonItem { Caption = caption, ImageIndex = imageIndex, LargeImageIndex = imageIndex };
            if (click != null) item.ItemClick += click;
            ribbon.Items.Add(item);
            group.ItemLinks.Add(item);
            return item;
        }

        /// <summary>
        /// Puts the login group first on the module's page, named after the module, and leaves the
        /// module logged out. Modules add their groups before calling it.
        /// </summary>
        public virtual void CreateMenu(string module_name)
        {
            var group = new RibbonPageGroup { Text = module_name };
            page.Groups.Insert(0, group);
            loginItem = CreateButtonItem("Zaloguj", group, 0, (s, e) => LoginFK());
            logoutItem = CreateButtonItem("Wyloguj", group, 1, (s, e) => LogoutFk());
            changeFirmItem = CreateButtonItem("Zmień firmę", group, 2, (s, e) => ChangeFirm());
            reloadItem = CreateButtonItem("Odśwież", group, 3, (s, e) => ReLoadData());
            ribbon.EndInit();
            EnableDisableControls(true);
        }

        /// <summary>
        /// Runs once the main window shows the module.
        /// </summary>
        public virtual void AfterLoad()
        {
        }

        protected virtual void ReLoadData()
        {
        }

        protected virtual void RowClick()
        {
        }

        protected virtual void LoginFK()
        {
        }

        protected virtual void LogoutFk()
        {
        }

        protected virtual void ChangeFirm()
        {
        }

        /// <summary>
        /// True: logged out, only the login item works; false: logged in.
        /// </summary>
        protected virtual void EnableDisableControls(bool enable)
        {
            loginItem.Enabled = enable;
            logoutItem.Enabled = !enable;
            changeFirmItem.Enabled = !enable;
            reloadItem.Enabled = !enable;
        }

        /// <summary>
        /// Runs the action on the module's thread.
        /// </summary>
        protected void Ui(Action action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        /// <summary>
        /// The panel under the grid where a module puts its filters; shown once it holds one.
        /// </summary>
        protected GroupControl groupControl1 = new GroupControl { Dock = DockStyle.Bottom, Height = 110, Visible = false };
        protected BarManager ribbonBarManager = new BarManager(null);
        /// <summary>
        /// Version of the module's grid layout.
        /// </summary>
        protected int view_version;
        public FormIconOptions IconOptions { get; } = new FormIconOptions();

        /// <summary>
        /// A button; a small one (large false) shows no large image.
        /// </summary>
        protected BarButtonItem CreateButtonItem(string caption, RibbonPageGroup group, int imageIndex, ItemClickEventHandler click, bool large)
        {
            var item = CreateButtonItem(caption, group, imageIndex, click);
            if (!large) item.LargeImageIndex = -1;
            return item;
        }

        /// <summary>
        /// After a successful login: the module's controls switch to the logged-in state.
        /// </summary>
        protected void LoginFkSuccess()
        {
            EnableDisableControls(false);
        }
    }
}
