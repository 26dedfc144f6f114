namespace Common.Optima.Dialogs.UI
{
    using Common.UI.Dialogs;
    using Fk.Optima;
    using Meltalix.Data.Interfaces;
    using Meltalix.Data.Items;
    using System;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in to a company of the accounting host: the company, and the operator and password when
    /// the dialog asks for them (otherwise the last operator's are used). The host checks the
    /// operator's password. After OK, Program is the signed-in connection.
    /// </summary>
    public class LoginOptimaDialog : BaseOkCancelDialog, ILoginFkDialog
    {
        private OptimaClass program;
        private string defaultFirma = string.Empty;
        private readonly bool userPass;
        private readonly ComboBox firmaEdit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox userEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox passEdit = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
        private readonly CheckBox kadryCheck = new CheckBox { Dock = DockStyle.Top, Text = "Kadry i płace", Visible = false };

        public string HelpUrl { get; set; } = string.Empty;
        /// <summary>
        /// Whether the dialog is shown over the program's background (set by the callers).
        /// </summary>
        public bool ShowBackground { get; set; } = true;
        /// <summary>
        /// Whether the sign-in is for reading bank statements (MT940).
        /// </summary>
        public bool IsMt940 { get; set; }

        public IProgramFKClass Program
        {
            get { return program; }
        }

        public virtual LoginFkDialogResult DialogItemResult
        {
            get { return null; }
        }

        public LoginOptimaDialog() : this(false)
        {
        }

        /// <param name="user_pass">Whether the operator and password are asked for.</param>
        public LoginOptimaDialog(bool user_pass)
        {
            userPass = user_pass;
            Text = "Logowanie do programu księgowego";
            ClientSize = new System.Drawing.Size(420, 240);
            AddField(null, kadryCheck);
            if (user_pass)
            {
                AddField("Hasło:", passEdit);
                AddField("Operator:", userEdit);
            }
            AddField("Firma:", firmaEdit);
        }

        /// <summary>
        /// Adds a field with its caption above it; docked to the top, so the last added is first.
        /// </summary>
        protected void AddField(string caption, Control edit)
        {
            mainPanel.Controls.Add(edit);
            if (caption != null)
                mainPanel.Controls.Add(new Label { Text = caption, Dock = DockStyle.Top, Height = 18 });
        }

        public void SetDefaultFirma(string firma)
        {
            defaultFirma = firma ?? string.Empty;
        }

        /// <summary>
        /// Shows the choice of the HR and payroll place.
        /// </summary>
        public void ShowKadryPlace()
        {
            kadryCheck.Visible = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (program == null)
            {
                program = new OptimaClass();
                program.Init(Context);
            }
            var firmy = program.FirmyAll;
            firmaEdit.Items.AddRange(firmy.Cast<object>().ToArray());
            firmaEdit.SelectedItem = firmy.FirstOrDefault(f => string.Equals(f, defaultFirma, StringComparison.OrdinalIgnoreCase));
            userEdit.Text = Meltalix.Business.ContextApp.LastLoginUser;
        }

        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            if (firmaEdit.SelectedItem == null)
                m_ErrorProvider.SetError(firmaEdit, "Wybierz firmę");
            if (userPass && string.IsNullOrEmpty(userEdit.Text))
                m_ErrorProvider.SetError(userEdit, "Podaj operatora");
            return !m_ErrorProvider.HasErrors;
        }

        /// <summary>
        /// A refused sign-in throws with the host's message, so the dialog stays open.
        /// </summary>
        protected override void OnOkClick()
        {
            base.OnOkClick();
            var user = userPass ? userEdit.Text : Meltalix.Business.ContextApp.LastLoginUser;
            var pass = userPass ? passEdit.Text : Meltalix.Business.ContextApp.LastLoginPassword;
            if (!program.Zaloguj(string.Empty, (string)firmaEdit.SelectedItem, user, pass, false, kadryCheck.Checked, out string err))
                throw new Exception(err);
            DialogResult = DialogResult.OK;
        }
    }
}
