namespace Fk.Insert.Dialogs
{
    using Common.UI.Dialogs;
    using Meltalix.Data.Interfaces;

    /// <summary>
    /// Sign-in to an InsERT GT company: company, operator and password. OK signs in; Program (and
    /// Insert) is then the signed-in connection. Built without a program, the dialog creates and
    /// initialises one itself.
    /// </summary>
    public class LoginInsertBaseDialog : LoginFirmaDialog
    {
        /// <summary>
        /// Set by callers that sign in for a bank statement (MT940) import.
        /// </summary>
        public bool IsMt940 { get; set; }

        public InsertClass Insert
        {
            get { return (InsertClass)Program; }
        }

        public LoginInsertBaseDialog() : this(null)
        {
        }

        public LoginInsertBaseDialog(IProgramFKClass program) : base((InsertClass)program, "Logowanie do InsERT GT")
        {
        }

        protected override IProgramFKClass NewProgram()
        {
            return new InsertClass();
        }
    }
}
