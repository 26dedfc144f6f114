/*
 * Collects a text and remarks, requires the text, and on OK sends both to nexo through
 * OpisKsiegowyNexoCreator; Opis and an OK result are set only after that create succeeds.
 */
using Common.UI.Dialogs;
using DevExpress.XtraEditors;
using Fk.InsertNexo.Creators;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Windows.Forms;

namespace Fk.InsertNexo.Dialogs
{
    /// <summary>
    /// Adds an accounting description (text and remarks) to nexo through connector V1.
    /// </summary>
    public class OpisKsiegowyCreateDialog : BaseOkCancelDialog
    {
        private readonly TextEdit trescEdit = new TextEdit { Dock = DockStyle.Top };
        private readonly TextEdit uwagiEdit = new TextEdit { Dock = DockStyle.Top };
        private readonly IProgramFKClass programFK;

        public DaneIdKodClass Opis { get; private set; }

        public OpisKsiegowyCreateDialog(IProgramFKClass programFK)
        {
            this.programFK = programFK;
            Text = "Opis księgowy";
            // Both boxes dock to the top, so trescEdit, added last, appears above uwagiEdit.
            mainPanel.Controls.Add(uwagiEdit);
            mainPanel.Controls.Add(trescEdit);
        }

        protected override bool IsFormValid()
        {
            // Errors from an earlier check are cleared first, so HasErrors reflects only this
            // check.
            m_ErrorProvider.ClearErrors();
            if (string.IsNullOrEmpty(trescEdit.Text))
                m_ErrorProvider.SetError(trescEdit, "Uzupełnij treść");
            return !m_ErrorProvider.HasErrors;
        }

        protected override void OnOkClick()
        {
            base.OnOkClick();
            // Kod carries the text and Nazwa the remarks.
            var opis = new DaneIdKodClass { Kod = trescEdit.Text, Nazwa = uwagiEdit.Text };
            var creator = new OpisKsiegowyNexoCreator(programFK, Context);
            // A failed create throws with the creator's message, so Opis and DialogResult keep
            // their earlier values.
            if (!creator.Create(opis))
                throw new Exception(creator.Error);
            Opis = opis;
            DialogResult = DialogResult.OK;
        }
    }
}
