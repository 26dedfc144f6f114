// Stand-in for the DevExpress WinForms suite: a ribbon page and its groups of item links; a change of
// a group's links or visibility re-shows the ribbon.
namespace DevExpress.XtraBars.Ribbon
{
    using System.ComponentModel;
    using DevExpress.Utils;

    public class RibbonPage : Component
    {
        public bool Visible { get; set; } = true;
        public ItemCollection<RibbonPageGroup> Groups { get; } = new ItemCollection<RibbonPageGroup>();
    }

    public class RibbonPageGroup : Component
    {
        bool visible = true;

        public RibbonPageGroup()
        {
            ItemLinks.Changed += (s, e) => Owner?.ShowItems();
        }

        public ItemCollection<BarItem> ItemLinks { get; } = new ItemCollection<BarItem>();
        public string Text { get; set; }

        public bool Visible
        {
            get => visible;
            set { visible = value; Owner?.ShowItems(); }
        }

        internal RibbonControl Owner { get; set; }
    }
}
