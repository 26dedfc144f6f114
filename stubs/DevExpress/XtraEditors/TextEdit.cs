// Stand-in for the DevExpress WinForms suite: TextEdit (a TextBox editing a text or, with a numeric
// mask, a number shown in the mask's format) and MemoEdit (a multi-line TextBox).
namespace DevExpress.XtraEditors
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;

    public class TextEdit : BaseEdit
    {
        protected override Control CreateInner()
        {
            var box = new TextBox();
            box.TextChanged += (s, e) => { if (!Updating) SetValueFromInner(Properties.ParseText(Inner.Text)); };
            box.Leave += (s, e) => ShowValue();
            return box;
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemTextEdit();

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        public override string Text
        {
            get => Inner.Text;
            set => EditValue = value;
        }

        protected override void ShowValue()
        {
            var text = Properties.FormatValue(EditValue);
            if (Inner.Text == text) return;
            Updating = true;
            try { Inner.Text = text; }
            finally { Updating = false; }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is TextBox box)
            {
                box.ReadOnly = Properties.ReadOnly;
                // A MaxLength of 0 caps text at 32767 here, unlike DevExpress, where 0 means no
                // limit.
                box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            var box = (TextBox)Inner;
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Vertical;
            box.AcceptsReturn = true;
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemMemoEdit();

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }
}
