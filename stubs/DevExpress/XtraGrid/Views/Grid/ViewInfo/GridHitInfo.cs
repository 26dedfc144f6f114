// Stand-in for the DevExpress WinForms suite: what a point of a grid view hits (a row or not), and the
// row indicator's info given to CustomDrawRowIndicator.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool InRow => RowHandle >= 0;
    }

    public class IndicatorObjectInfoArgs
    {
        public bool IsRowIndicator { get; set; }
        public string DisplayText { get; set; }
    }
}
