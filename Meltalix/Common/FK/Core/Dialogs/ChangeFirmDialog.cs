using Common.UI.Dialogs;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System.Windows.Forms;

namespace Common.FK.Core.Dialogs
{
    /// <summary>
    /// Switches the signed-in program to another of its companies; OK closes the dialog once the
    /// program has switched.
    /// </summary>
    public class ChangeFirmDialog : BaseOkCancelDialog
    {
        private readonly ComboBox firmaEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly IProgramFKClass program;

        public ChangeFirmDialog(IProgramFKClass program)
        {
            this.program = program;
            Text = "Zmień firmę";
            ClientSize = new System.Drawing.Size(320, 120);
            firmaEdit.Items.AddRange(((ProgramFkBase)program).FirmyAll.ToArray());
            // Preselects the current company by name. No signed-in company, or a name not in the
            // list, leaves nothing selected.
            firmaEdit.SelectedItem = program.Firma?.NazwaProgramFK;
            mainPanel.Controls.Add(firmaEdit);
            mainPanel.Controls.Add(new Label { Text = "Firma:", Dock = DockStyle.Top, Height = 18 });
        }

        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            // OK is refused until a company is chosen.
            if (firmaEdit.SelectedItem == null)
                m_ErrorProvider.SetError(firmaEdit, "Wybierz firmę");
            return !m_ErrorProvider.HasErrors;
        }

        protected override void OnOkClick()
        {
            // The switch runs before DialogResult is set. On failure it throws the program's own
            // error, or a generic one, and the result stays unset.
            if (!program.ZmienFirme(new ZmienFirmeParam((string)firmaEdit.SelectedItem)))
                throw program.Error ?? new System.Exception("Nie można zmienić firmy");
            DialogResult = DialogResult.OK;
        }
    }
}
