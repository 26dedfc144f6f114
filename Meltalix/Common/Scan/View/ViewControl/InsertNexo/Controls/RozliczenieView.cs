using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Fk.InsertNexo.ApiItems;
using Meltalix.Data.ProgramFkItems;

namespace Common.Scan.View.ViewControl.InsertNexo.Controls
{
    /// <summary>
    /// The settlements already made against the chosen settlement document.
    /// </summary>
    public class RozliczenieView : XtraUserControl
    {
        /// <summary>
        /// The grid fills the whole control.
        /// </summary>
        private readonly GridControl grid = new GridControl { Dock = System.Windows.Forms.DockStyle.Fill };

        public RozliczenieView()
        {
            // The view and the grid are linked both ways before the grid is added.
            var view = new GridView();
            grid.MainView = view;
            view.GridControl = grid;
            Controls.Add(grid);
        }

        public void SetRozrachunek(PreliminarzItem rozrachunek, IInsertNexoFkClass nexo)
        {
            // Each call replaces the grid's rows; rozrachunek must not be null.
            grid.DataSource = nexo.GetRozliczeniaByRozrachunek(rozrachunek.DokumentId);
        }
    }
}
