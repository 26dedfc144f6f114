using Common.UI.Dialogs;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System.Windows.Forms;

namespace Common.CRM.View.Dialogs
{
    /// <summary>
    /// Picks one of the program's goods and services; CennikKod is its code after OK.
    /// </summary>
    public class CennikFkWybierzDialog : BaseOkCancelDialog
    {
        private readonly ComboBox cennikEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" };

        /// <summary>
        /// Empty when nothing is selected; OK does not require a selection.
        /// </summary>
        public string CennikKod => (cennikEdit.SelectedItem as DaneIdKodClass)?.Kod ?? string.Empty;

        public CennikFkWybierzDialog(IProgramFKClass program)
        {
            Text = "Pozycja cennika";
            ClientSize = new System.Drawing.Size(320, 120);
            // The cast needs a ProgramFkBase, and any other IProgramFKClass throws
            // InvalidCastException here.
            cennikEdit.Items.AddRange(((ProgramFkBase)program).TowaryUslugi.ToArray());
            mainPanel.Controls.Add(cennikEdit);
            mainPanel.Controls.Add(new Label { Text = "Towar/usługa:", Dock = DockStyle.Top, Height = 18 });
        }

        protected override void OnOkClick()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
