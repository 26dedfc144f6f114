// Stand-in for the DevExpress WinForms suite: RibbonControl, a WinForms ToolStrip showing the items of
// its pages' visible groups one group after another; its expand/collapse and toolbar options are kept
// as values. Also a menu manager for editors.
namespace DevExpress.XtraBars.Ribbon
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public class RibbonControl : ToolStrip, ISupportInitialize
    {
        public RibbonControl()
        {
            Dock = DockStyle.Top;
            GripStyle = ToolStripGripStyle.Hidden;
            ImageScalingSize = new System.Drawing.Size(32, 32);
            Pages.Changed += (s, e) => ShowItems();
        }

        public ItemCollection<BarItem> Items { get; } = new ItemCollection<BarItem>();
        public ItemCollection<RibbonPage> Pages { get; } = new ItemCollection<RibbonPage>();
        public ImageList Images { get; set; }
        public int MaxItemId { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public RibbonExpandCollapseMenuOptions OptionsExpandCollapseMenu { get; } = new RibbonExpandCollapseMenuOptions();
        public RibbonPageCategoriesOptions OptionsPageCategories { get; } = new RibbonPageCategoriesOptions();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();

        /// <summary>Rebuilds the strip from the pages' visible groups.</summary>
        internal void ShowItems()
        {
            SuspendLayout();
            base.Items.Clear();
            foreach (var group in Pages.SelectMany(p => p.Groups))
                group.Owner = this;
            // The groups of all visible pages show side by side with no page tabs, unlike
            // DevExpress, where only the selected page's groups show.
            var groups = Pages.Where(p => p.Visible).SelectMany(p => p.Groups).Where(g => g.Visible).ToList();
            foreach (var group in groups)
            {
                if (base.Items.Count > 0) base.Items.Add(new ToolStripSeparator());
                foreach (var item in group.ItemLinks) base.Items.Add(item.CreateToolStripItem(Images));
            }
            ResumeLayout();
        }

        public void BeginInit() { }
        public void EndInit() => ShowItems();
    }

    public class RibbonExpandCollapseMenuOptions
    {
        public DefaultBoolean EnableExpandCollapseMenu { get; set; }
        public DefaultBoolean ShowQuickAccessToolbarItem { get; set; }
        public DefaultBoolean ShowRibbonGroup { get; set; }
        public DefaultBoolean ShowRibbonLayoutGroup { get; set; }
    }

    public class RibbonPageCategoriesOptions
    {
        public bool ShowCaptions { get; set; } = true;
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }
}
