// Stand-in for the DevExpress WinForms suite: PopupBaseEdit, the base of the editors with a drop-down;
// raises CloseUp (on the editor and its settings) when the drop-down closes.
namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    public abstract class PopupBaseEdit : ButtonEdit
    {
        protected override RepositoryItem CreateProperties() => new RepositoryItemPopupBase();

        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;

        public event CloseUpEventHandler CloseUp;

        /// <summary>The drop-down's own list stands for the Combo button.</summary>
        protected override bool ShowsButton(EditorButton button) => button.Kind != ButtonPredefines.Combo;

        protected void RaiseCloseUp()
        {
            var e = new CloseUpEventArgs(EditValue);
            CloseUp?.Invoke(this, e);
            Properties.RaiseCloseUp(this, e);
            if (e.AcceptValue && !Equals(e.Value, EditValue)) EditValue = e.Value;
        }
    }
}
