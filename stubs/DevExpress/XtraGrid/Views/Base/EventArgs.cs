// Stand-in for the DevExpress WinForms suite: the grid view events of DevExpress.XtraGrid.Views.Base
// (cell value changed, cell custom draw) and the filter panel mode.
namespace DevExpress.XtraGrid.Views.Base
{
    using System;
    using DevExpress.XtraGrid.Columns;

    /// <summary>
    /// Lacks ShowAlways, which the DevExpress enum also has.
    /// </summary>
    public enum ShowFilterPanelMode { Default, Never }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, string displayText)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}
