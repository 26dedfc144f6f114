namespace Fk.InsertNexo.Dialogs
{
    using Common.UI.Dialogs;
    using Meltalix.Data.Interfaces;

    /// <summary>
    /// Sign-in to a nexo company through the SDK in this process: company, operator and password.
    /// OK opens the session on the company; Program is then the signed-in connection. Built without
    /// a program, the dialog creates and initialises one itself.
    /// </summary>
    public class LoginNexoDialogBase : LoginFirmaDialog
    {
        public LoginNexoDialogBase() : this(null)
        {
        }

        public LoginNexoDialogBase(IProgramFKClass program) : base((InsertNexoClass)program, "Logowanie do nexo")
        {
        }

        protected override IProgramFKClass NewProgram()
        {
            return new InsertNexoClass();
        }
    }
}
