// Stand-in for the DevExpress WinForms suite: GridViewMenu, the context menu a grid view offers in
// PopupMenuShowing; its items are shown as a WinForms ContextMenuStrip.
namespace DevExpress.XtraGrid.Menu
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraGrid.Views.Grid;

    public class GridViewMenu
    {
        public GridViewMenu(GridView view) { View = view; }

        public GridView View { get; }
        public ItemCollection<DXMenuItem> Items { get; } = new ItemCollection<DXMenuItem>();

        internal void Show(Control control, Point location)
        {
            if (Items.Count == 0) return;
            var menu = new ContextMenuStrip();
            menu.Items.AddRange(Items.Select(i => (ToolStripItem)i.CreateToolStripItem()).ToArray());
            menu.Show(control, location);
        }
    }
}
