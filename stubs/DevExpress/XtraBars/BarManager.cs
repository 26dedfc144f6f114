// Stand-in for the DevExpress WinForms suite: BarManager (the component owning a form's bars; its dock
// controls, items and images), BarDockControl (a panel at a form edge) and PopupMenu (a WinForms
// ContextMenuStrip of bar items).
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
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public ItemCollection<BarItem> Items { get; } = new ItemCollection<BarItem>();
        public ImageList Images { get; set; }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }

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
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }

        public BarManager Manager { get; set; }
        public ItemCollection<BarItem> ItemLinks { get; } = new ItemCollection<BarItem>();

        /// <summary>Shows the items as a context menu at a point of a control.</summary>
        public void ShowPopup(Control control, Point location)
        {
            var menu = new ContextMenuStrip();
            menu.Items.AddRange(ItemLinks.Select(i => i.CreateToolStripItem(Manager?.Images)).ToArray());
            menu.Show(control, location);
        }
    }
}
