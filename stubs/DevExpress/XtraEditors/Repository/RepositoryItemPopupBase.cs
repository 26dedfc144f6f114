// Stand-in for the DevExpress WinForms suite: the settings shared by editors with a drop-down (its
// appearance, pop-up on typing, sizeable) and the CloseUp event raised when the drop-down closes.
namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public bool ImmediatePopup { get; set; }
        public bool PopupSizeable { get; set; }

        public event CloseUpEventHandler CloseUp;

        internal void RaiseCloseUp(object editor, CloseUpEventArgs e) => CloseUp?.Invoke(editor, e);
    }
}
