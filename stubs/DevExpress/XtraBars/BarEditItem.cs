// Stand-in for the DevExpress WinForms suite: BarEditItem, a bar item holding an editor for its
// repository item (a date, look-up, ...), shown in the ToolStrip after its caption; EditValue is the
// editor's value.
namespace DevExpress.XtraBars
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;

    public class BarEditItem : BarItem
    {
        object editValue;
        BaseEdit editor;

        public RepositoryItem Edit { get; set; }

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                if (editor != null) editor.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected override ToolStripItem CreateItem()
        {
            editor = BaseEdit.CreateFor(Edit);
            editor.EditValue = editValue;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            // The caption stands before the editor, as a label.
            var panel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, BackColor = System.Drawing.Color.Transparent };
            panel.Controls.Add(new Label { Text = Caption, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(editor);
            return new ToolStripControlHost(panel);
        }
    }
}
