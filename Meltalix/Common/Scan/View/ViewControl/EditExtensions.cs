using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using MeltalixOCR.DaneFaktury;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.ViewControl
{
    /// <summary>
    /// Helpers of the posting controls' editors.
    /// </summary>
    public static class EditExtensions
    {
        /// <summary>
        /// Sets the editor to the invoice's value item of the given name, else to the default;
        /// with neither the editor is left as it is.
        /// </summary>
        public static void SetScanSource(this LookUpEdit edit, Faktura faktura, string name, object domyslna = null)
        {
            var value = faktura.Items.FirstOrDefault(i => i.Name == name)?.Item ?? domyslna;
            if (value != null)
                edit.EditValue = value;
        }

        /// <summary>
        /// Locks every editor the layout holds.
        /// </summary>
        public static void SetReadOnly(this LayoutControl layout)
        {
            foreach (Control c in layout.Controls)
                if (c is BaseEdit edit)
                    edit.ReadOnly = true;
        }
    }
}
