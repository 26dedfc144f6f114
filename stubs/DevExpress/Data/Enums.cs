// Stand-in for the DevExpress WinForms suite: DevExpress.Data sort order and summary kind.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending }

    public enum SummaryItemType { Sum, Custom }
}
