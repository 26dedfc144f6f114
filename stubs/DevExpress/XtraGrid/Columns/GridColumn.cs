// Stand-in for the DevExpress WinForms suite: GridColumn, a grid view's column (field, caption, place,
// width, editor, edit options, appearance, summaries); the view shows it as a DataGridView column.
namespace DevExpress.XtraGrid.Columns
{
    using System.ComponentModel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;

    public class GridColumn : Component
    {
        bool visible;
        int visibleIndex = -1, width = 75;
        string caption, fieldName;
        RepositoryItem columnEdit;

        public GridColumn()
        {
            Summary.Changed += (s, e) => Changed();
        }

        public string Name { get; set; }
        public string Caption { get => caption; set { caption = value; Changed(); } }
        public string FieldName { get => fieldName; set { fieldName = value; Changed(); } }
        public int Width { get => width; set { width = value; Changed(); } }
        public RepositoryItem ColumnEdit
        {
            get => columnEdit;
            set
            {
                columnEdit = value;
                // The column shows its editor's settings (a look-up's data) as they are when shown.
                if (value != null) value.Changed += (s, e) => Changed();
                Changed();
            }
        }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public ItemCollection<GridSummaryItem> Summary { get; } = new ItemCollection<GridSummaryItem>();

        /// <summary>Shown columns have a place (VisibleIndex &gt;= 0); showing one puts it last.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (!value) visibleIndex = -1;
                else if (visibleIndex < 0) visibleIndex = View?.NextVisibleIndex() ?? 0;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get => visibleIndex;
            set { visibleIndex = value; visible = value >= 0; Changed(); }
        }

        internal ColumnView View { get; set; }

        void Changed() => View?.ColumnsChanged();
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }
}
