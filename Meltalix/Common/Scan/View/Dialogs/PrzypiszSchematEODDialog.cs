using Common.UI.Dialogs;
using Meltalix.DB;
using Meltalix.DB.Model;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.Dialogs
{
    /// <summary>
    /// Assigns the user who is to accept a document in the electronic document flow (EOD); OK
    /// saves the choice on the document.
    /// </summary>
    public class PrzypiszSchematEODDialog : BaseOkCancelDialog
    {
        private readonly DaneFaktury df;
        /// <summary>
        /// The list shows users by Name.
        /// </summary>
        private readonly ComboBox userEdit = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };

        public PrzypiszSchematEODDialog(DaneFaktury df)
        {
            this.df = df;
            Text = "Akceptacja dokumentu (EOD)";
            ClientSize = new System.Drawing.Size(320, 120);
            mainPanel.Controls.Add(userEdit);
            mainPanel.Controls.Add(new Label { Text = "Akceptujący:", Dock = DockStyle.Top, Height = 18 });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The list fills on load with the active users.
            userEdit.Items.AddRange(DataLoaders.UsersActiveExt(Context.DbSession).Select(u => (object)u.User).ToArray());
            // Nothing is preselected unless the current acceptor equals one of the listed users.
            userEdit.SelectedItem = df.AkceptujacyEOD;
        }

        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            // Without a chosen user the form is invalid and nothing is saved.
            if (userEdit.SelectedItem == null)
                m_ErrorProvider.SetError(userEdit, "Wybierz akceptującego");
            return !m_ErrorProvider.HasErrors;
        }

        protected override void OnOkClick()
        {
            // The acceptor is set and the document updated in one transaction.
            using (var transaction = Context.DbSession.BeginTransaction())
            {
                df.AkceptujacyEOD = (Users)userEdit.SelectedItem;
                Context.DbSession.Update(df);
                transaction.Commit();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
