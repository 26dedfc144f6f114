// Stand-in for the DevExpress WinForms suite: key shortcuts (taken, not used) and super tool tips;
// a bar item with a SuperTip shows its items' text as the tool tip of its WinForms item.
namespace DevExpress.Utils
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { }
    }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        internal string Text => string.Join("\n", Items.Select(i => i.Text));
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }
}
