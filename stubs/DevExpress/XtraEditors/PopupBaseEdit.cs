// Stand-in for the DevExpress WinForms suite: PopupBaseEdit, the base of the editors with a drop-down;
// raises its settings' CloseUp when the drop-down closes.
namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    public abstract class PopupBaseEdit : ButtonEdit
    {
        protected override RepositoryItem CreateProperties() => new RepositoryItemPopupBase();

        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;

        /// <summary>The drop-down's own list stands for the Combo button.</summary>
        protected override bool ShowsButton(EditorButton button) => button.Kind != ButtonPredefines.Combo;

        protected void RaiseCloseUp() => Properties.RaiseCloseUp(this, new CloseUpEventArgs(EditValue));
    }
}
