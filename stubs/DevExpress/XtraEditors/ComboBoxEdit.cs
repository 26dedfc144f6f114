// Stand-in for the DevExpress WinForms suite: ComboBoxEdit, a WinForms ComboBox over the items of its
// settings; EditValue is the chosen item (or the typed text).
namespace DevExpress.XtraEditors
{
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    public class ComboBoxEdit : PopupBaseEdit
    {
        ComboBox Combo => (ComboBox)Inner;

        protected override Control CreateInner()
        {
            var combo = new ComboBox();
            combo.SelectedIndexChanged += (s, e) => { if (!Updating && combo.SelectedIndex >= 0) SetValueFromInner(combo.SelectedItem); };
            combo.TextChanged += (s, e) => { if (!Updating && combo.SelectedIndex < 0 && combo.DropDownStyle == ComboBoxStyle.DropDown) SetValueFromInner(combo.Text); };
            combo.DropDownClosed += (s, e) => RaiseCloseUp();
            return combo;
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemComboBox();

        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        public int SelectedIndex
        {
            get => Properties.Items.IndexOf(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
        }

        public object SelectedItem
        {
            get => SelectedIndex >= 0 ? EditValue : null;
            set => EditValue = value;
        }

        public string SelectedText => Combo.SelectedText;

        public override string Text
        {
            get => Combo.Text;
            set => EditValue = value;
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
                int index = EditValue == null ? -1 : Combo.Items.IndexOf(EditValue);
                Combo.SelectedIndex = index;
                if (index < 0) Combo.Text = EditValue?.ToString() ?? string.Empty;
            }
            finally { Updating = false; }
        }

        protected override void ApplyProperties()
        {
            Updating = true;
            try
            {
                Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                Combo.Sorted = false;
                Combo.Items.Clear();
                var items = Properties.Sorted ? Properties.Items.OrderBy(i => i?.ToString()).ToArray() : Properties.Items.ToArray();
                Combo.Items.AddRange(items);
                Combo.Enabled = !Properties.ReadOnly;
                if (Properties.AppearanceDropDown.Font != null) Combo.Font = Properties.AppearanceDropDown.Font;
            }
            finally { Updating = false; }
            base.ApplyProperties();
        }
    }
}
