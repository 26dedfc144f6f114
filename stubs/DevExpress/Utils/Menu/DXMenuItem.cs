// Stand-in for the DevExpress WinForms suite: DevExpress.Utils.Menu.DXMenuItem, a context-menu item
// (caption, enabled and visible state, tag) shown as a WinForms ToolStripMenuItem that raises Click.
namespace DevExpress.Utils.Menu
{
    using System;
    using System.Windows.Forms;

    public class DXMenuItem
    {
        public DXMenuItem() { }

        public DXMenuItem(string caption, EventHandler click)
        {
            Caption = caption;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public event EventHandler Click;

        internal ToolStripMenuItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption) { Enabled = Enabled, Available = Visible, Tag = Tag };
            item.Click += (s, e) => Click?.Invoke(this, EventArgs.Empty);
            return item;
        }
    }
}
