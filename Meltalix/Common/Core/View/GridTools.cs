using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Common.Core.View
{
    /// <summary>
    /// Keeps a grid's column layout (width, order, shown) in an XML file between sessions.
    /// </summary>
    public static class GridTools
    {
        public static void SaveGridLayout(GridControl grid, string file)
        {
            // Only a GridView main view is saved, and an empty path saves nothing.
            if (string.IsNullOrEmpty(file) || !(grid.MainView is GridView view)) return;
            // Creates the folder on the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XElement("Columns", view.Columns.Select(c => new XElement("Column", new XAttribute("Name", c.Name ?? string.Empty),
                new XAttribute("Width", c.Width), new XAttribute("VisibleIndex", c.VisibleIndex)))).Save(file);
        }

        /// <summary>
        /// A missing file leaves the layout as designed.
        /// </summary>
        public static void LoadGridLayout(GridControl grid, string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file) || !(grid.MainView is GridView view)) return;
            foreach (var e in XElement.Load(file).Elements("Column"))
            {
                // Columns are matched by Name. Saved columns no longer in the grid are skipped,
                // and grid columns absent from the file keep their layout.
                var col = view.Columns.FirstOrDefault(c => c.Name == (string)e.Attribute("Name"));
                if (col == null) continue;
                // A column element missing Width or VisibleIndex throws on the int cast.
                col.Width = (int)e.Attribute("Width");
                col.VisibleIndex = (int)e.Attribute("VisibleIndex");
            }
        }
    }
}
