// Stand-in for the DevExpress WinForms suite: ButtonEdit (a text editor with side buttons raising
// ButtonClick) and SpinEdit (a numeric editor on it).
namespace DevExpress.XtraEditors
{
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    public class ButtonEdit : TextEdit
    {
        readonly FlowLayoutPanel buttonStrip = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty };

        public ButtonEdit()
        {
            Controls.Add(buttonStrip);
            Inner.BringToFront();
        }

        protected override RepositoryItem CreateProperties() => new RepositoryItemButtonEdit();

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raises ButtonClick for a button, on the editor and on its settings.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo && OpenPopup()) return;
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, button);
        }

        /// <summary>Opens the editor's own drop-down for its Combo button; false when it has none.</summary>
        protected virtual bool OpenPopup() => false;

        /// <summary>Whether a button is shown on the strip; a drop-down editor opens its own list for Combo.</summary>
        protected virtual bool ShowsButton(EditorButton button) => true;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            foreach (var b in Properties.Buttons) { b.Changed -= ButtonChanged; b.Changed += ButtonChanged; }
            buttonStrip.Controls.Clear();
            foreach (var b in Properties.Buttons.Where(b => b.Visible && ShowsButton(b)))
            {
                var button = b;
                var wf = new Button
                {
                    Text = b.Image == null ? (b.Kind == ButtonPredefines.Plus ? "+" : b.Kind == ButtonPredefines.Combo ? "▾" : string.IsNullOrEmpty(b.Caption) ? "…" : b.Caption) : null,
                    Image = b.Image,
                    Enabled = b.Enabled && Enabled,
                    AutoSize = true,
                    Margin = Padding.Empty,
                    Tag = b.Tag,
                };
                wf.Click += (s, e) => PerformClick(button);
                buttonStrip.Controls.Add(wf);
            }
        }

        void ButtonChanged(object sender, System.EventArgs e) => ApplyProperties();
    }

    public class SpinEdit : ButtonEdit
    {
        protected override RepositoryItem CreateProperties() => new RepositoryItemSpinEdit();

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        public decimal Value
        {
            get => EditValue == null ? 0m : System.Convert.ToDecimal(EditValue);
            set => EditValue = value;
        }
    }
}
