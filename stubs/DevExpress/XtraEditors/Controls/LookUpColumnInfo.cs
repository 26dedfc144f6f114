// Stand-in for the DevExpress WinForms suite: a column of a look-up's drop-down (field, caption, width,
// visibility); the stand-in look-up shows the visible columns' values in its list.
namespace DevExpress.XtraEditors.Controls
{
    using DevExpress.Data;
    using DevExpress.Utils;

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
            bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort)
            : this(fieldName, caption)
        {
            Width = width;
            FormatString = formatString;
            Visible = visible;
            SortOrder = sortOrder;
        }

        public string FieldName { get; }
        public string Caption { get; }
        public int Width { get; set; }
        public string FormatString { get; set; }
        public bool Visible { get; set; } = true;
        public ColumnSortOrder SortOrder { get; set; }
    }
}
