using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Meltalix.Lang;
using System.Reflection;
using System.Windows.Forms;

namespace Common.Scan.ViewControl
{
    /// <summary>
    /// Gives captions the program's texts: a control, layout item or grid column named like a text
    /// of MainLang takes that text; the others keep their own.
    /// </summary>
    public class ResLoader
    {
        private static string Text(string name, string text)
        {
            var p = string.IsNullOrEmpty(name) ? null : typeof(MainLang).GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            return p == null ? text : (string)p.GetValue(null);
        }

        public void ProcessLayoutControlGroup(LayoutControlGroup[] groups)
        {
            foreach (var group in groups)
                foreach (var item in group.Items)
                    item.Text = Text(item.Name, item.Text);
        }

        public void InitGridColumns(GridView view)
        {
            foreach (var col in view.Columns)
                col.Caption = Text(col.Name, col.Caption);
        }

        public void SetLangText(Control[] controls)
        {
            foreach (var c in controls)
                c.Text = Text(c.Name, c.Text);
        }
    }
}
