// Stand-in for the DevExpress WinForms suite: a column of a look-up's drop-down (field, caption, width,
// visibility); the stand-in look-up lists its rows by their display text, so the columns are taken
// and not read.
namespace DevExpress.XtraEditors.Controls
{
    using DevExpress.Data;
    using DevExpress.Utils;

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
        }

        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
            bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort)
        {
        }
    }
}
