namespace Fk.InsertNexo.Dialogs
{
    using Common.UI.Dialogs;
    using Meltalix.Data.Interfaces;
    using Meltalix.Data.Items;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in to a nexo company through the SDK in this process: company, operator and password.
    /// OK opens the session on the company; Program is then the signed-in connection. Built without
    /// a program, the dialog creates and initialises one itself.
    /// </summary>
    public class LoginNexoDialogBase : BaseOkCancelDialog, ILoginFkDialog
    {
        private InsertNexoClass program;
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
        /// The session options; only the module dialog fills them.
        /// </summary>
        public LoginFkDialogResult DialogItemResult { get; protected set; }

        public LoginNexoDialogBase() : this(null)
        {
        }

        public LoginNexoDialogBase(IProgramFKClass program)
        {
            this.program = (InsertNexoClass)program;
            Text = "Logowanie do nexo";
            ClientSize = new System.Drawing.Size(420, 220);
            // Docked to the top in reverse order: the first field added ends up lowest.
            AddField("Hasło:", passEdit);
            AddField("Operator:", userEdit);
            AddField("Firma:", firmaEdit);
        }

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
                program = new InsertNexoClass();
                program.Init(Context);
            }
            List<string> firmy = AllFirmy || string.IsNullOrEmpty(defaultFirma) ? program.FirmyAll : new List<string> { defaultFirma };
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
        /// A failed login throws with the SDK's message, so the dialog stays open.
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
