// Stand-in for the DevExpress WinForms suite: LookUpEdit (a WinForms ComboBox listing the rows of its
// data source by their display text, EditValue the chosen row's value member; typing filters the list
// through PopupFilter) and SearchLookUpEdit (the same with search).
namespace DevExpress.XtraEditors
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    public class LookUpEdit : PopupBaseEdit
    {
        /// <summary>A row as listed in the combo box.</summary>
        sealed class RowItem
        {
            internal RowItem(object row, string text) { Row = row; Text = text; }
            internal object Row { get; }
            internal string Text { get; }
            public override string ToString() => Text;
        }

        ComboBox Combo => (ComboBox)Inner;

        protected override Control CreateInner()
        {
            var combo = new ComboBox();
            combo.SelectionChangeCommitted += (s, e) => { if (combo.SelectedItem is RowItem item) SetValueFromInner(Properties.GetValue(item.Row)); };
            combo.TextUpdate += (s, e) => FilterList();
            combo.DropDownClosed += (s, e) => RaiseCloseUp();
            combo.Leave += (s, e) => LeaveText();
            return combo;
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemLookUpEdit();

        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        /// <summary>The data-source row whose value is EditValue, or null.</summary>
        public object GetSelectedDataRow() => Properties.GetRowByValue(EditValue);

        public override string Text
        {
            get => Combo.Text;
            set => EditValue = Properties.GetValue(Properties.Rows.Cast<object>().FirstOrDefault(r => Properties.GetDisplayText(r) == value));
        }

        protected override bool OpenPopup()
        {
            Combo.DroppedDown = true;
            return true;
        }

        protected override void ShowValue()
        {
            Updating = true;
            try
            {
                var row = GetSelectedDataRow();
                var item = Combo.Items.Cast<RowItem>().FirstOrDefault(i => ReferenceEquals(i.Row, row));
                if (row != null && item == null) { Fill(Properties.Rows.Cast<object>()); item = Combo.Items.Cast<RowItem>().FirstOrDefault(i => ReferenceEquals(i.Row, row)); }
                Combo.SelectedItem = item;
                if (item == null) Combo.Text = row == null ? Properties.NullText ?? string.Empty : Properties.GetDisplayText(row);
            }
            finally { Updating = false; }
        }

        void Fill(IEnumerable<object> rows)
        {
            Combo.BeginUpdate();
            Combo.Items.Clear();
            // Only the display text is listed, unlike the DevExpress look-up, whose pop-up can
            // show several columns.
            Combo.Items.AddRange(rows.Select(r => (object)new RowItem(r, Properties.GetDisplayText(r))).ToArray());
            Combo.EndUpdate();
        }

        void FilterList()
        {
            if (Properties.ReadOnly) return;
            var text = Combo.Text;
            var caret = Combo.SelectionStart;
            Updating = true;
            try
            {
                Fill(Properties.FilterRows(this, text));
                Combo.Text = text;
                Combo.SelectionStart = caret;
            }
            finally { Updating = false; }
            if (Combo.Items.Count > 0 && Combo.Focused) Combo.DroppedDown = true;
        }

        public event ProcessNewValueEventHandler ProcessNewValue;

        /// <summary>A typed text that names no row (also an empty one) goes to ProcessNewValue; an empty text clears
        /// the value when null input is allowed. Then the list and text show the value again.</summary>
        void LeaveText()
        {
            var text = Combo.Text;
            var match = Properties.Rows.Cast<object>().FirstOrDefault(r => Properties.GetDisplayText(r) == text);
            if (match != null) SetValueFromInner(Properties.GetValue(match));
            else if (text != Properties.NullText || EditValue != null)
            {
                ProcessNewValue?.Invoke(this, new ProcessNewValueEventArgs(text));
                if (string.IsNullOrEmpty(text) && Properties.AllowNullInput == DevExpress.Utils.DefaultBoolean.True) SetValueFromInner(null);
            }
            Fill(Properties.Rows.Cast<object>());
            ShowValue();
        }

        protected override void ApplyProperties()
        {
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            Combo.Enabled = !Properties.ReadOnly;
            if (Properties.PopupWidth > 0) Combo.DropDownWidth = Properties.PopupWidth;
            Fill(Properties.Rows.Cast<object>());
            base.ApplyProperties();
        }
    }

    /// <summary>
    /// This differs from LookUpEdit only in its settings type: there is no grid pop-up with a find
    /// panel as in DevExpress, and typing into the box filters instead.
    /// </summary>
    public class SearchLookUpEdit : LookUpEdit
    {
        protected override RepositoryItem CreateProperties() => new RepositoryItemSearchLookUpEdit();

        public new RepositoryItemSearchLookUpEdit Properties => (RepositoryItemSearchLookUpEdit)base.Properties;

        /// <summary>Re-reads the data source.</summary>
        public void ForceInitialize() => Properties.ForceInitialize();
    }
}
