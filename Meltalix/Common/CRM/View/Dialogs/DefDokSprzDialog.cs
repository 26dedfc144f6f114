using Common.Enums;
using Common.UI.Dialogs;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System.Windows.Forms;

namespace Common.CRM.View.Dialogs
{
    /// <summary>
    /// Picks one of the program's sales document definitions; DefDok is its code after OK.
    /// </summary>
    public class DefDokSprzDialog : BaseOkCancelDialog
    {
        private readonly ComboBox defEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" };

        /// <summary>
        /// The selected definition's code, or empty when none is selected.
        /// </summary>
        public string DefDok => (defEdit.SelectedItem as DaneIdKodClass)?.Kod ?? string.Empty;

        public DefDokSprzDialog(IProgramFKClass program)
        {
            Text = "Definicja dokumentu sprzedaży";
            ClientSize = new System.Drawing.Size(320, 120);
            // Only sales definitions are listed, and the cast needs a ProgramFkBase.
            defEdit.Items.AddRange(((ProgramFkBase)program).GetDefinicjeDok(TypDefinicjiDok.Sprzedaz).ToArray());
            mainPanel.Controls.Add(defEdit);
            mainPanel.Controls.Add(new Label { Text = "Definicja:", Dock = DockStyle.Top, Height = 18 });
        }

        protected override void OnOkClick()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
