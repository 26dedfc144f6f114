// Stand-in for the DevExpress WinForms suite: GridView, the table view of a grid control, shown in its
// DataGridView (virtual mode): cells read and write the rows' properties, with custom text and style
// events, row indicator text, row clicks, key up, a context menu from PopupMenuShowing, selection,
// footer summaries, and master-detail: the focused row's child list is shown by the level's view in a
// detail grid below.
namespace DevExpress.XtraGrid.Views.Grid
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Menu;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public class GridView : ColumnView
    {
        DataGridView wired;

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int IndicatorWidth { get; set; } = -1;
        public int LevelIndent { get; set; }
        public int FooterPanelHeight { get; set; }

        public event RowCellStyleEventHandler RowCellStyle;
        public event MasterRowEmptyEventHandler MasterRowEmpty;
        public event MasterRowGetChildListEventHandler MasterRowGetChildList;
        public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event RowClickEventHandler RowClick;

        public int[] GetSelectedRows()
        {
            var grid = Grid;
            if (grid == null) return new int[0];
            return grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Where(i => i < RowCount).OrderBy(i => i).ToArray();
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public void SelectRow(int rowHandle)
        {
            var grid = Grid;
            if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count) grid.Rows[rowHandle].Selected = true;
        }

        public override void RefreshData()
        {
            var grid = Grid;
            Rows = ReadRows();
            if (grid == null) return;
            Wire(grid);
            int focused = FocusedRowHandle;
            if (ColumnsDirty || grid.Columns.Count == 0) BuildColumns(grid);
            grid.ReadOnly = !OptionsBehavior.Editable;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.RowCount = 0;
            grid.RowCount = Rows.Count;
            ShowIndicators(grid);
            if (focused >= 0 && focused < Rows.Count) FocusedRowHandle = focused;
            grid.Invalidate();
            ShowFooter();
            ShowDetail();
        }

        void BuildColumns(DataGridView grid)
        {
            ColumnsDirty = false;
            grid.Columns.Clear();
            if (Columns.Count == 0)
            {
                // Without columns the view shows every property of the rows.
                var props = ListBindingHelper.GetListItemProperties(DetailRows ?? GridControl?.DataSource).Cast<PropertyDescriptor>().ToList();
                for (int i = 0; i < props.Count; i++)
                    Columns.Add(new GridColumn { FieldName = props[i].Name, Caption = props[i].DisplayName, VisibleIndex = i });
                ColumnsDirty = false;
            }
            var itemProps = ListBindingHelper.GetListItemProperties(DetailRows ?? GridControl?.DataSource);
            foreach (var column in Columns.Where(c => c.Visible && c.VisibleIndex >= 0 && !string.IsNullOrEmpty(c.FieldName)).OrderBy(c => c.VisibleIndex))
            {
                var prop = itemProps.Find(column.FieldName, true);
                var gridColumn = CreateGridColumn(column, prop?.PropertyType);
                if (prop == null || prop.IsReadOnly) gridColumn.ReadOnly = true;
                grid.Columns.Add(gridColumn);
            }
            Appearance.Row.ApplyTo(grid.DefaultCellStyle);
            Appearance.HeaderPanel.ApplyTo(grid.ColumnHeadersDefaultCellStyle);
            if (!Appearance.FocusedRow.BackColor.IsEmpty) grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            if (OptionsView.RowAutoHeight) grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            if (IndicatorWidth > 0) grid.RowHeadersWidth = IndicatorWidth;
        }

        GridColumn ColumnAt(DataGridView grid, int index) => index >= 0 && index < grid.Columns.Count ? grid.Columns[index].Tag as GridColumn : null;

        void Wire(DataGridView grid)
        {
            if (wired == grid) return;
            wired = grid;
            grid.CellValueNeeded += (s, e) =>
            {
                var column = ColumnAt(grid, e.ColumnIndex);
                var row = GetRow(e.RowIndex);
                if (column != null && row != null) e.Value = GetShownValue(row, column);
            };
            grid.CellValuePushed += (s, e) =>
            {
                var column = ColumnAt(grid, e.ColumnIndex);
                if (column != null) SetShownValue(e.RowIndex, column, e.Value);
            };
            grid.CellFormatting += (s, e) =>
            {
                var column = ColumnAt(grid, e.ColumnIndex);
                if (column == null || e.RowIndex < 0 || e.RowIndex >= RowCount) return;
                // Check box and combo box cells skip CustomDrawCell here, unlike DevExpress, which
                // raises it for each drawn cell.
                if (!(grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !(grid.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn))
                {
                    var value = GetCellValue(GetRow(e.RowIndex), column);
                    var text = value is IFormattable f && !string.IsNullOrEmpty(e.CellStyle.Format) ? f.ToString(e.CellStyle.Format, CultureInfo.CurrentCulture) : value?.ToString() ?? string.Empty;
                    var shown = RaiseCustomDrawCell(e.RowIndex, column, value, text);
                    if (shown != text) { e.Value = shown; e.FormattingApplied = true; }
                }
                if (RowCellStyle != null)
                {
                    var style = new RowCellStyleEventArgs(e.RowIndex);
                    RowCellStyle(this, style);
                    style.Appearance.ApplyTo(e.CellStyle);
                    if (!style.Appearance.BackColor.IsEmpty) e.CellStyle.SelectionBackColor = style.Appearance.BackColor;
                }
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right) ShowMenu(grid, e.RowIndex, grid.PointToClient(Cursor.Position));
                else if (e.RowIndex >= 0) RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, 1, e.X, e.Y, 0), e.RowIndex));
            };
            grid.CellMouseDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0) RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, 2, e.X, e.Y, 0), e.RowIndex));
            };
            grid.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && grid.HitTest(e.X, e.Y).RowIndex < 0 && grid.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
                    ShowMenu(grid, -1, e.Location);
            };
            grid.KeyUp += (s, e) => RaiseKeyUp(e);
            grid.CurrentCellChanged += (s, e) => ShowDetail();
        }

        void ShowMenu(DataGridView grid, int rowHandle, Point location)
        {
            var e = new PopupMenuShowingEventArgs(new GridViewMenu(this), new GridHitInfo(rowHandle));
            PopupMenuShowing?.Invoke(this, e);
            e.Menu.Show(grid, location);
        }

        void ShowIndicators(DataGridView grid)
        {
            if (CustomDrawRowIndicator == null) return;
            for (int i = 0; i < Rows.Count; i++)
            {
                var e = new RowIndicatorCustomDrawEventArgs(i);
                CustomDrawRowIndicator(this, e);
                // Only the indicator text is taken, so the handler cannot paint here, unlike
                // DevExpress CustomDrawRowIndicator.
                grid.Rows[i].HeaderCell.Value = e.Info.DisplayText;
            }
        }

        void ShowFooter()
        {
            var footer = GridControl?.Footer;
            if (footer == null || Grid != GridControl.Grid) return;
            footer.Controls.Clear();
            footer.Visible = OptionsView.ShowFooter;
            if (!OptionsView.ShowFooter) return;
            if (FooterPanelHeight > 0) footer.MinimumSize = new Size(0, FooterPanelHeight);
            foreach (var column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                foreach (var item in column.Summary)
                {
                    var label = new Label { AutoSize = true, Text = SummaryText(item), Margin = new Padding(6, 3, 12, 3) };
                    if (Appearance.FooterPanel.Font != null) label.Font = Appearance.FooterPanel.Font;
                    footer.Controls.Add(label);
                }
        }

        /// <summary>A sum over the shown rows in the item's format; a custom summary shows its format text.</summary>
        string SummaryText(GridSummaryItem item)
        {
            object value = null;
            // Only Sum is computed here. Count, Min, Max and Average give a null value, unlike
            // DevExpress, which computes them.
            if (item.SummaryType == SummaryItemType.Sum)
                value = Rows.Sum(r => Convert.ToDecimal(CriteriaOperator.PropertyValue(r, item.FieldName) ?? 0m, CultureInfo.CurrentCulture));
            var format = string.IsNullOrEmpty(item.DisplayFormat) ? "{0}" : item.DisplayFormat;
            return string.Format(CultureInfo.CurrentCulture, format, value);
        }

        /// <summary>Shows the focused row's child rows with the detail level's view, when the grid has a level.</summary>
        void ShowDetail()
        {
            var gridControl = GridControl;
            if (gridControl == null || Grid != gridControl.Grid || gridControl.LevelTree.Nodes.Count == 0 || !OptionsDetail.EnableMasterViewMode) return;
            int handle = FocusedRowHandle;
            IList children = null;
            GridLevelNode node = null;
            // The events are asked only about a row the view holds (not one the grid still focuses while its list changes).
            if (handle >= 0 && handle < RowCount)
            {
                var count = new MasterRowGetRelationCountEventArgs { RelationCount = gridControl.LevelTree.Nodes.Count };
                MasterRowGetRelationCount?.Invoke(this, count);
                var empty = new MasterRowEmptyEventArgs(handle);
                MasterRowEmpty?.Invoke(this, empty);
                if (count.RelationCount > 0 && !empty.IsEmpty)
                {
                    var name = new MasterRowGetRelationNameEventArgs { RelationName = gridControl.LevelTree.Nodes[0].RelationName };
                    MasterRowGetRelationName?.Invoke(this, name);
                    node = gridControl.LevelTree.Nodes.FirstOrDefault(n => n.RelationName == name.RelationName) ?? gridControl.LevelTree.Nodes[0];
                    var list = new MasterRowGetChildListEventArgs(handle) { ChildList = CriteriaOperator.PropertyValue(GetRow(handle), name.RelationName) as IList };
                    MasterRowGetChildList?.Invoke(this, list);
                    children = list.ChildList;
                }
            }
            // Detail rows go to one separate grid below, for the focused row only, unlike
            // DevExpress, which expands each master row in place.
            var detailView = node?.LevelTemplate as GridView ?? gridControl.LevelTree.Nodes[0].LevelTemplate as GridView;
            if (detailView == null) return;
            detailView.GridControl = gridControl;
            detailView.AttachedGrid = gridControl.DetailGrid;
            detailView.DetailRows = children ?? new object[0];
            detailView.RefreshData();
        }
    }
}
