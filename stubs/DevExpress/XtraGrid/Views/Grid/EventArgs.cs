// Stand-in for the DevExpress WinForms suite: the grid view events of DevExpress.XtraGrid.Views.Grid
// (master-detail questions, pop-up menu, cell style, row click, row indicator).
namespace DevExpress.XtraGrid.Views.Grid
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Menu;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public class MasterRowEmptyEventArgs : EventArgs
    {
        public MasterRowEmptyEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool IsEmpty { get; set; }
    }

    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);

    public class MasterRowGetChildListEventArgs : EventArgs
    {
        public MasterRowGetChildListEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public IList ChildList { get; set; }
    }

    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);

    /// <summary>
    /// No RowHandle, unlike DevExpress, where this event names the master row.
    /// </summary>
    public class MasterRowGetRelationCountEventArgs : EventArgs
    {
        public int RelationCount { get; set; }
    }

    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);

    /// <summary>
    /// No RowHandle or RelationIndex, unlike DevExpress.
    /// </summary>
    public class MasterRowGetRelationNameEventArgs : EventArgs
    {
        public string RelationName { get; set; }
    }

    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridViewMenu menu, GridHitInfo hitInfo) { Menu = menu; HitInfo = hitInfo; }
        public GridViewMenu Menu { get; }
        public GridHitInfo HitInfo { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>
    /// No Column or CellValue, unlike DevExpress.
    /// </summary>
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle) { RowHandle = rowHandle; Info = new IndicatorObjectInfoArgs { IsRowIndicator = true }; }
        public int RowHandle { get; }
        public IndicatorObjectInfoArgs Info { get; }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
}
