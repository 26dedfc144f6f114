// Stand-in for the DevExpress WinForms suite: the settings of a check box editor (caption, glyph alignment).
namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption;

        public string Caption { get => caption; set { caption = value; OnChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
    }
}
