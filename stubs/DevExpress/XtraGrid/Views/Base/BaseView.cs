// Stand-in for the DevExpress WinForms suite: BaseView (a view of a grid control's data) and ColumnView
// (a view with columns: its rows are the data source's items that pass the active filter; row handles
// are their positions; it shows them in the grid control's DataGridView, one column per shown column).
namespace DevExpress.XtraGrid.Views.Base
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string ViewCaption { get; set; }
        public GridControl GridControl { get; set; }

        /// <summary>Re-reads the rows from the grid control's data source and shows them.</summary>
        public abstract void RefreshData();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public abstract class ColumnView : BaseView
    {
        CriteriaOperator filter;
        protected List<object> Rows = new List<object>();
        protected bool ColumnsDirty = true;

        protected ColumnView()
        {
            Columns.Changed += (s, e) =>
            {
                foreach (var c in Columns) c.View = this;
                ColumnsChanged();
            };
        }

        public ItemCollection<GridColumn> Columns { get; } = new ItemCollection<GridColumn>();

        /// <summary>The DataGridView showing this view: the grid control's own for its main view, the detail grid for a detail view.</summary>
        protected DataGridView Grid => AttachedGrid ?? (GridControl?.MainView == this ? GridControl.Grid : null);

        internal DataGridView AttachedGrid { get; set; }

        /// <summary>The rows of a detail view (the focused master row's child list); null for a main view.</summary>
        internal IList DetailRows { get; set; }

        public int RowCount => Rows.Count;

        public int FocusedRowHandle
        {
            get => Grid?.CurrentCell?.RowIndex ?? -1;
            set
            {
                var grid = Grid;
                if (grid == null || value < 0 || value >= Rows.Count) return;
                var column = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
                if (column != null) grid.CurrentCell = grid.Rows[value].Cells[column.Index];
            }
        }

        public GridColumn FocusedColumn => Grid?.CurrentCell == null ? null : Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn;

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;

        public object GetFocusedRow() => GetRow(FocusedRowHandle);

        public CriteriaOperator ActiveFilterCriteria
        {
            get => filter;
            set { filter = value; RefreshData(); }
        }

        public string ActiveFilterString
        {
            set => ActiveFilterCriteria = CriteriaOperator.Parse(value);
        }

        public event CellValueChangedEventHandler CellValueChanged;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public new event KeyEventHandler KeyUp;

        internal int NextVisibleIndex() => Columns.Count == 0 ? 0 : Columns.Max(c => c.VisibleIndex) + 1;

        internal void ColumnsChanged()
        {
            ColumnsDirty = true;
            if (Grid != null) RefreshData();
        }

        /// <summary>The items of the data source that pass the filter.</summary>
        protected List<object> ReadRows()
        {
            var source = DetailRows ?? GridControl?.DataSource;
            var list = source == null ? null : ListBindingHelper.GetList(source) as IEnumerable;
            if (list == null) return new List<object>();
            return list.Cast<object>().Where(r => filter == null || filter.Fit(r)).ToList();
        }

        protected object GetCellValue(object row, GridColumn column) => CriteriaOperator.PropertyValue(row, column.FieldName);

        /// <summary>A cell's value as its grid column holds it: a look-up's cell holds the display text of the value's row in the look-up's data.</summary>
        protected object GetShownValue(object row, GridColumn column)
        {
            var value = GetCellValue(row, column);
            return column.ColumnEdit is RepositoryItemLookUpEdit lookUp ? lookUp.GetDisplayText(lookUp.GetRowByValue(value)) : value;
        }

        /// <summary>Sets a cell from the value its grid column holds: a look-up's display text stands for its row's value.</summary>
        protected void SetShownValue(int rowHandle, GridColumn column, object value)
        {
            if (column.ColumnEdit is RepositoryItemLookUpEdit lookUp)
                value = lookUp.GetValue(lookUp.Rows.Cast<object>().FirstOrDefault(r => lookUp.GetDisplayText(r) == value as string));
            SetCellValue(rowHandle, column, value);
        }

        protected void SetCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            var prop = row == null ? null : TypeDescriptor.GetProperties(row).Find(column.FieldName, true);
            if (prop == null || prop.IsReadOnly) return;
            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (value is DBNull) value = null;
            if (value != null && !type.IsInstanceOfType(value)) value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
            prop.SetValue(row, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column));
        }

        protected string RaiseCustomDrawCell(int rowHandle, GridColumn column, object value, string text)
        {
            if (CustomDrawCell == null) return text;
            var e = new RowCellCustomDrawEventArgs(rowHandle, column, value, text);
            CustomDrawCell(this, e);
            return e.DisplayText;
        }

        protected void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);

        /// <summary>A DataGridView column for a column: its editor picks a combo, check box or text column.</summary>
        protected static DataGridViewColumn CreateGridColumn(GridColumn column, Type valueType)
        {
            DataGridViewColumn result;
            if (column.ColumnEdit is RepositoryItemLookUpEdit lookUp)
            {
                // The cells hold the display texts of the look-up's rows (GetShownValue, SetShownValue).
                var combo = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                combo.Items.AddRange(lookUp.Rows.Cast<object>().Select(lookUp.GetDisplayText).ToArray());
                result = combo;
                valueType = typeof(string);
            }
            else if (column.ColumnEdit is RepositoryItemComboBox comboItem)
            {
                var combo = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                combo.Items.AddRange(comboItem.Items.ToArray());
                result = combo;
            }
            else if (column.ColumnEdit is RepositoryItemCheckEdit || valueType == typeof(bool) || valueType == typeof(bool?))
                result = new DataGridViewCheckBoxColumn();
            else
            {
                result = new DataGridViewTextBoxColumn();
                if (column.ColumnEdit is RepositoryItemMemoEdit) result.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                if (column.ColumnEdit is RepositoryItemTextEdit text)
                {
                    var format = text.DisplayFormat.FormatString ?? text.MaskFormat;
                    if (format != null && format.StartsWith("{0:") && format.EndsWith("}")) format = format.Substring(3, format.Length - 4);
                    result.DefaultCellStyle.Format = format;
                    if (text.MaxLength > 0) ((DataGridViewTextBoxColumn)result).MaxInputLength = text.MaxLength;
                }
            }
            if (valueType != null) result.ValueType = Nullable.GetUnderlyingType(valueType) ?? valueType;
            result.Tag = column;
            result.Name = column.Name ?? column.FieldName;
            result.HeaderText = column.Caption ?? column.FieldName;
            result.Width = Math.Max(column.Width, 5);
            result.ReadOnly = !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly;
            column.AppearanceCell.ApplyTo(result.DefaultCellStyle);
            column.AppearanceHeader.ApplyTo(result.HeaderCell.Style);
            return result;
        }
    }
}
