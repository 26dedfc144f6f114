using Common.UI.Dialogs;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB.Model;
using System.Linq;
using System.Windows.Forms;

namespace Common.CRM.View.Dialogs
{
    /// <summary>
    /// Picks the client's contractor in the accounting office's own database, preset to the one
    /// with the client's NIP.
    /// </summary>
    public class ChooseOfficeClientDialog : BaseOkCancelDialog
    {
        private readonly ComboBox kontrahentEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        /// <summary>
        /// Null while nothing is selected.
        /// </summary>
        public KontrahentItem SelectedKontrahent => kontrahentEdit.SelectedItem as KontrahentItem;

        public ChooseOfficeClientDialog(IProgramFKClass program, Kontrahenci knt)
        {
            Text = "Klient w bazie biura: " + knt.OptimaLogin;
            ClientSize = new System.Drawing.Size(360, 120);
            kontrahentEdit.Items.AddRange(program.KontrahenciList.ToArray());
            // Preselects only on an exact NIP match. An empty client NIP matches nothing, so
            // contractors without a NIP are never preset, and with no match the box stays empty.
            kontrahentEdit.SelectedItem = program.KontrahenciList.FirstOrDefault(k => !string.IsNullOrEmpty(knt.NIP) && k.NIP == knt.NIP);
            mainPanel.Controls.Add(kontrahentEdit);
            mainPanel.Controls.Add(new Label { Text = "Kontrahent:", Dock = DockStyle.Top, Height = 18 });
        }

        /// <summary>
        /// OK is refused until a contractor is chosen.
        /// </summary>
        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            if (SelectedKontrahent == null)
                m_ErrorProvider.SetError(kontrahentEdit, "Wybierz kontrahenta");
            return !m_ErrorProvider.HasErrors;
        }

        protected override void OnOkClick()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
