// Stand-in for the DevExpress WinForms suite: the settings of a look-up editor (data source, display and
// value members, columns, null text, search and pop-up filter) and the row/value/text look-ups they give.
namespace DevExpress.XtraEditors.Repository
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        object dataSource;
        string displayMember, valueMember, nullText;

        public RepositoryItemLookUpEdit()
        {
            Columns.Changed += (s, e) => OnChanged();
        }

        public object DataSource { get => dataSource; set { dataSource = value; OnChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value; OnChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value; OnChanged(); } }
        public string NullText { get => nullText; set { nullText = value; OnChanged(); } }
        public ItemCollection<LookUpColumnInfo> Columns { get; } = new ItemCollection<LookUpColumnInfo>();
        public AppearanceObject AppearanceDropDownHeader { get; } = new AppearanceObject();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public DefaultBoolean AllowNullInput { get; set; }
        public int PopupWidth { get; set; }
        public int AutoSearchColumnIndex { get; set; }
        public PopupFilterMode PopupFilterMode { get; set; }
        public SearchMode SearchMode { get; set; }

        public event PopupFilterEventHandler PopupFilter;

        /// <summary>Re-reads the data source.</summary>
        public void ForceInitialize() => OnChanged();

        internal IList Rows => dataSource == null ? new object[0] : ListBindingHelper.GetList(dataSource) as IList ?? new object[0];

        internal object GetValue(object row) => string.IsNullOrEmpty(valueMember) ? row : CriteriaOperator.PropertyValue(row, valueMember);

        internal string GetDisplayText(object row)
        {
            if (row == null) return string.Empty;
            var member = !string.IsNullOrEmpty(displayMember) ? displayMember : valueMember;
            return (string.IsNullOrEmpty(member) ? row : CriteriaOperator.PropertyValue(row, member))?.ToString() ?? string.Empty;
        }

        internal object GetRowByValue(object value)
        {
            if (value == null) return null;
            return Rows.Cast<object>().FirstOrDefault(r => Equals(GetValue(r), value) || (GetValue(r) != null && GetValue(r).ToString() == value.ToString() && GetValue(r).GetType() != value.GetType()));
        }

        /// <summary>The rows matching a typed text: the PopupFilter handler's criteria, else the display text containing it.</summary>
        internal List<object> FilterRows(object editor, string searchText)
        {
            var rows = Rows.Cast<object>().ToList();
            if (string.IsNullOrEmpty(searchText)) return rows;
            var e = new PopupFilterEventArgs(searchText);
            PopupFilter?.Invoke(editor, e);
            return rows.Where(r => (e.Criteria == null || e.Criteria.Fit(r))
                && (e.SuppressSearchCriteria || GetDisplayText(r).IndexOf(searchText, System.StringComparison.CurrentCultureIgnoreCase) >= 0)).ToList();
        }
    }

    /// <summary>
    /// Adds nothing to the look-up settings, unlike DevExpress, whose search look-up item has its
    /// own grid View for the pop-up.
    /// </summary>
    public class RepositoryItemSearchLookUpEdit : RepositoryItemLookUpEdit
    {
    }
}
