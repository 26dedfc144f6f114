// Stand-in for the DevExpress WinForms suite: BarManager (the component owning a form's bars and its dock
// controls), BarDockControl (a panel at a form edge) and PopupMenu (a WinForms ContextMenuStrip of bar items).
namespace DevExpress.XtraBars
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container?.Add(this); }

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarDockControl : Panel
    {
        public BarDockControl()
        {
            Size = Size.Empty;
        }

        public BarManager Manager { get; set; }
    }

    public class PopupMenu : Component
    {
        public ItemCollection<BarItem> ItemLinks { get; } = new ItemCollection<BarItem>();

        /// <summary>Shows the items as a context menu at a point of a control.</summary>
        public void ShowPopup(Control control, Point location)
        {
            var menu = new ContextMenuStrip();
            menu.Items.AddRange(ItemLinks.Select(i => i.CreateToolStripItem(null)).ToArray());
            menu.Show(control, location);
        }
    }
}
