// Stand-in for the DevExpress WinForms suite: CheckEdit, a WinForms CheckBox (EditValue the checked
// state, Text the caption).
namespace DevExpress.XtraEditors
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;

    public class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            EditValue = false;
        }

        CheckBox Box => (CheckBox)Inner;

        protected override Control CreateInner()
        {
            var box = new CheckBox();
            box.CheckedChanged += (s, e) => { if (!Updating) SetValueFromInner(box.Checked); };
            return box;
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemCheckEdit();

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public bool Checked
        {
            get => EditValue is bool b && b;
            set => EditValue = value;
        }

        public event EventHandler CheckedChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public override string Text
        {
            get => Properties.Caption;
            set => Properties.Caption = value;
        }

        protected override void ShowValue()
        {
            Updating = true;
            try { Box.Checked = Checked; }
            finally { Updating = false; }
        }

        protected override void ApplyProperties()
        {
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
            base.ApplyProperties();
        }
    }
}
