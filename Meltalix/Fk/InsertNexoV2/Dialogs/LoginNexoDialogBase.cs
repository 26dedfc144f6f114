namespace Fk.InsertNexoV2.Dialogs
{
    using Common.UI.Dialogs;
    using Fk.InsertNexo.ApiItems;
    using Meltalix.Data.Interfaces;
    using Meltalix.Data.Items;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in to a nexo company through the local API service: company, product, user and
    /// password. OK starts the product for the company and logs in; Program is then the signed-in
    /// connection. Built without a program, the dialog creates and initialises one itself.
    /// </summary>
    public class LoginNexoDialogBase : BaseOkCancelDialog, ILoginFkDialog
    {
        private InsertNexoV2Class program;
        private string defaultFirma = string.Empty;
        private readonly ComboBox firmaEdit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly ComboBox produktEdit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly TextBox userEdit = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox passEdit = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };

        /// <summary>
        /// Whether every company may be chosen; otherwise only the default one is offered.
        /// </summary>
        public bool AllFirmy { get; set; } = true;

        public IProgramFKClass Program
        {
            get { return program; }
        }

        /// <summary>
        /// The options of the working session; set by the module dialog, null here.
        /// </summary>
        public LoginFkDialogResult DialogItemResult { get; protected set; }

        public string HelpUrl { get; set; }

        public LoginNexoDialogBase() : this(null)
        {
        }

        public LoginNexoDialogBase(IProgramFKClass program)
        {
            this.program = (InsertNexoV2Class)program;
            Text = "Logowanie do nexo";
            ClientSize = new System.Drawing.Size(420, 260);
            produktEdit.Items.AddRange(Enum.GetValues(typeof(NexoProducts)).Cast<object>().ToArray());
            produktEdit.SelectedIndex = 0;
            // Docked to the top in reverse order: the first field added ends up lowest.
            AddField("Hasło:", passEdit);
            AddField("Użytkownik:", userEdit);
            AddField("Produkt:", produktEdit);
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
                program = new InsertNexoV2Class();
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
                m_ErrorProvider.SetError(userEdit, "Podaj użytkownika");
            return !m_ErrorProvider.HasErrors;
        }

        /// <summary>
        /// A failed login throws with the service's message, so the dialog stays open.
        /// </summary>
        protected override void OnOkClick()
        {
            base.OnOkClick();
            var firma = (string)firmaEdit.SelectedItem;
            program.UruchomSfere(firma, (NexoProducts)produktEdit.SelectedItem);
            if (!program.Zaloguj(string.Empty, firma, userEdit.Text, passEdit.Text, false, null, out string err))
                throw new Exception(err);
            DialogResult = DialogResult.OK;
        }
    }
}
