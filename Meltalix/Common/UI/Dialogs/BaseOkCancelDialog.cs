using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Common.UI.Dialogs
{
    /// <summary>
    /// A BaseOkDialog with an Anuluj button that closes it with Cancel.
    /// </summary>
    public class BaseOkCancelDialog : BaseOkDialog
    {
        protected SimpleButton cancelButton;

        public BaseOkCancelDialog()
        {
            cancelButton = new SimpleButton { Text = "Anuluj", Dock = DockStyle.Right, Width = 100, DialogResult = DialogResult.Cancel };
            buttonsPanel.Controls.Add(cancelButton);
            CancelButton = cancelButton;
        }
    }
}
