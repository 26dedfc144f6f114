// Stand-in for the DevExpress WinForms suite: XtraTabControl (a WinForms TabControl: selected page,
// hidden header, page-changed event) and XtraTabPage (a TabPage that can be hidden, with an image).
namespace DevExpress.XtraTab
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;

    /// <summary>
    /// Empty, unlike DevExpress, whose arguments give the new and previous page.
    /// </summary>
    public class TabPageChangedEventArgs : EventArgs
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        DefaultBoolean showTabHeader;

        public XtraTabPageAppearances AppearancePage { get; } = new XtraTabPageAppearances();

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = value;
        }

        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set => SelectedIndex = value;
        }

        public DefaultBoolean ShowTabHeader
        {
            get => showTabHeader;
            set
            {
                showTabHeader = value;
                bool hide = value == DefaultBoolean.False;
                Appearance = hide ? TabAppearance.FlatButtons : TabAppearance.Normal;
                SizeMode = hide ? TabSizeMode.Fixed : TabSizeMode.Normal;
                // A thin tab strip stays, unlike DevExpress, which shows no header.
                ItemSize = hide ? new Size(0, 1) : new Size(0, 18);
            }
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs());
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (AppearancePage.Header.Font != null) Font = AppearancePage.Header.Font;
            var images = new ImageList();
            foreach (TabPage page in TabPages)
                if (page is XtraTabPage x && x.ImageOptions.Image != null) { images.Images.Add(x.ImageOptions.Image); x.ImageIndex = images.Images.Count - 1; }
            if (images.Images.Count > 0) ImageList = images;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraTabPageAppearances
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;
        TabControl owner;
        int index;

        public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();

        /// <summary>A hidden page leaves its tab control and comes back at its place when shown.</summary>
        public bool PageVisible
        {
            get => pageVisible;
            set
            {
                if (pageVisible == value) return;
                pageVisible = value;
                if (!value && Parent is TabControl tabs)
                {
                    owner = tabs;
                    index = tabs.TabPages.IndexOf(this);
                    // Leaves TabPages, shifting indexes, unlike DevExpress, which keeps hidden
                    // pages there.
                    tabs.TabPages.Remove(this);
                }
                else if (value && owner != null)
                {
                    owner.TabPages.Insert(Math.Min(index, owner.TabPages.Count), this);
                }
            }
        }
    }

    public class XtraTabPageImageOptions
    {
        public Image Image { get; set; }
    }
}
