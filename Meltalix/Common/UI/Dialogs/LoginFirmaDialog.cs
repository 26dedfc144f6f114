using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.UI.Dialogs
{
    /// <summary>
    /// Sign-in to a company of an accounting program: company, operator and password. OK signs
    /// in; Program is then the signed-in connection. Built without a program, the dialog creates
    /// (NewProgram) and initialises one itself.
    /// </summary>
    public abstract class LoginFirmaDialog : BaseOkCancelDialog, ILoginFkDialog
    {
        private IProgramFKClass program;
        private string defaultFirma = string.Empty;
        private readonly ComboBox firmaEdit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox userEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox passEdit = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };

        /// <summary>
        /// Whether every company may be chosen; otherwise only the default one is offered.
        /// </summary>
        public bool AllFirmy { get; set; } = true;

        public string HelpUrl { get; set; } = string.Empty;

        public IProgramFKClass Program
        {
            get { return program; }
        }

        /// <summary>
        /// The options of the working session; only the module dialogs fill them.
        /// </summary>
        public LoginFkDialogResult DialogItemResult { get; protected set; }

        protected LoginFirmaDialog(IProgramFKClass program, string title)
        {
            this.program = program;
            Text = title;
            ClientSize = new System.Drawing.Size(420, 220);
            // Docked to the top in reverse order: the first field added ends up lowest.
            AddField("Hasło:", passEdit);
            AddField("Operator:", userEdit);
            AddField("Firma:", firmaEdit);
        }

        /// <summary>
        /// A new connection of the dialog's program, not yet initialised.
        /// </summary>
        protected abstract IProgramFKClass NewProgram();

        protected void AddField(string caption, Control edit)
        {
            mainPanel.Controls.Add(edit);
            mainPanel.Controls.Add(new Label { Text = caption, Dock = DockStyle.Top, Height = 18 });
        }

        public void SetDefaultFirma(string firma)
        {
            defaultFirma = firma ?? string.Empty;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (program == null)
            {
                program = NewProgram();
                program.Init(Context);
            }
            List<string> firmy = AllFirmy || string.IsNullOrEmpty(defaultFirma) ? ((ProgramFkBase)program).FirmyAll : new List<string> { defaultFirma };
            firmaEdit.Items.AddRange(firmy.Cast<object>().ToArray());
            firmaEdit.SelectedItem = firmy.FirstOrDefault(f => f == defaultFirma);
            userEdit.Text = Meltalix.Business.ContextApp.LastLoginUser;
        }

        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            if (firmaEdit.SelectedItem == null)
                m_ErrorProvider.SetError(firmaEdit, "Wybierz firmę");
            if (string.IsNullOrEmpty(userEdit.Text))
                m_ErrorProvider.SetError(userEdit, "Podaj operatora");
            return !m_ErrorProvider.HasErrors;
        }

        /// <summary>
        /// A failed login throws with the program's message, so the dialog stays open.
        /// </summary>
        protected override void OnOkClick()
        {
            base.OnOkClick();
            if (!program.Zaloguj(string.Empty, (string)firmaEdit.SelectedItem, userEdit.Text, passEdit.Text, false, null, out string err))
                throw new Exception(err);
            DialogResult = DialogResult.OK;
        }
    }
}
