// Stand-in for the DevExpress WinForms suite: a column summary (sum of a field, or a custom caption) that
// the stand-in grid view shows in its footer with its display format.
namespace DevExpress.XtraGrid
{
    using DevExpress.Data;

    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
    }
}
