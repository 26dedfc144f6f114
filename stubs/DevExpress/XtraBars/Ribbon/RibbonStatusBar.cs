// Stand-in for the DevExpress WinForms suite: RibbonStatusBar (a WinForms StatusStrip showing its item
// links) and RibbonForm (the form a ribbon sits on, an XtraForm).
namespace DevExpress.XtraBars.Ribbon
{
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            ItemLinks.Changed += (s, e) =>
            {
                base.Items.Clear();
                foreach (var item in ItemLinks) base.Items.Add(item.CreateToolStripItem(Ribbon?.Images));
            };
        }

        public RibbonControl Ribbon { get; set; }
        public ItemCollection<BarItem> ItemLinks { get; } = new ItemCollection<BarItem>();
    }

    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
    }
}
