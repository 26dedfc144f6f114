// Stand-in for the DevExpress WinForms suite: RibbonStatusBar, a WinForms StatusStrip showing its item links.
namespace DevExpress.XtraBars.Ribbon
{
    using System.Windows.Forms;
    using DevExpress.Utils;

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            ItemLinks.Changed += (s, e) =>
            {
                base.Items.Clear();
                foreach (var item in ItemLinks) base.Items.Add(item.CreateToolStripItem(null));
            };
        }

        public ItemCollection<BarItem> ItemLinks { get; } = new ItemCollection<BarItem>();
    }
}
