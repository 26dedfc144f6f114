// Stand-in for the DevExpress WinForms suite: PopupContainerEdit (a text box whose drop-down button
// shows its PopupContainerControl in a WinForms drop-down, raising CloseUp when it closes) and
// PopupContainerControl (the panel shown).
namespace DevExpress.XtraEditors
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    public class PopupContainerEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateProperties() => new RepositoryItemPopupContainerEdit();

        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;

        protected override bool ShowsButton(EditorButton button) => true;

        protected override bool OpenPopup()
        {
            var panel = Properties.PopupControl;
            if (panel == null || Properties.ReadOnly) return false;
            var host = new ToolStripControlHost(panel) { AutoSize = false, Size = panel.Size, Margin = Padding.Empty };
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                dropDown.Items.Remove(host);
                RaiseCloseUp();
            };
            dropDown.Show(this, 0, Height);
            return true;
        }
    }

    public class PopupContainerControl : Panel
    {
    }
}
