namespace Common.Enova.Dialogs
{
    using Common.UI.Dialogs;
    using Fk.Enova;
    using Meltalix.Data.Interfaces;
    using Meltalix.Data.Items;
    using System;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in to an enova database (company) with an operator and password. OK signs in; Program
    /// is then the signed-in connection.
    /// </summary>
    public class LoginEnovaBaseDialog : BaseOkCancelDialog, ILoginFkDialog
    {
        private readonly EnovaClass program = new EnovaClass();
        private string defaultFirma = string.Empty;
        private readonly ComboBox firmaEdit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox operatorEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox hasloEdit = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };

        /// <summary>
        /// Whether the login is for an MT940 bank statement import.
        /// </summary>
        public bool IsMt940 { get; set; }
        public string HelpUrl { get; set; } = string.Empty;

        public IProgramFKClass Program
        {
            get { return program; }
        }

        /// <summary>
        /// The options chosen with the login; only the module dialog has them.
        /// </summary>
        public LoginFkDialogResult DialogItemResult { get; protected set; }

        public LoginEnovaBaseDialog()
        {
            Text = "Logowanie do enova";
            ClientSize = new System.Drawing.Size(420, 220);
            AddField("Baza danych:", firmaEdit);
            AddField("Operator:", operatorEdit);
            AddField("Hasło:", hasloEdit);
        }

        /// <summary>
        /// Places the field, under its caption when one is given, below the fields placed before.
        /// </summary>
        protected void AddField(string caption, Control edit)
        {
            if (caption != null)
            {
                var label = new Label { Text = caption, Dock = DockStyle.Top, Height = 18 };
                mainPanel.Controls.Add(label);
                label.BringToFront();
            }
            mainPanel.Controls.Add(edit);
            edit.BringToFront();
        }

        public void SetDefaultFirma(string firma)
        {
            defaultFirma = firma ?? string.Empty;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            firmaEdit.Items.AddRange(program.FirmyAll.Cast<object>().ToArray());
            firmaEdit.SelectedItem = defaultFirma;
            operatorEdit.Text = Meltalix.Business.ContextApp.LastLoginUser;
        }

        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            if (firmaEdit.SelectedItem == null)
                m_ErrorProvider.SetError(firmaEdit, "Wybierz bazę danych");
            if (string.IsNullOrEmpty(operatorEdit.Text))
                m_ErrorProvider.SetError(operatorEdit, "Podaj operatora");
            return !m_ErrorProvider.HasErrors;
        }

        /// <summary>
        /// A failed sign-in throws with enova's message, so the dialog stays open.
        /// </summary>
        protected override void OnOkClick()
        {
            base.OnOkClick();
            program.Init(Context);
            if (!program.Zaloguj(string.Empty, (string)firmaEdit.SelectedItem, operatorEdit.Text, hasloEdit.Text, false, null, out string err))
                throw new Exception(err);
            DialogResult = DialogResult.OK;
        }
    }
}
