namespace Meltalix.App
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Windows.Forms;
    using Common.Enums;
    using Common.SimpleLogger;
    using Meltalix.Business;
    using Meltalix.DB;

    /// <summary>
    /// Start of the desktop program.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LogFile.LOGS_DIR = Path.Combine(MobConstants.PROGRAM_DATA_USER_DIR, "Logs");
            Directory.CreateDirectory(LogFile.LOGS_DIR);
            // An error in a window is logged and its message shown; the program goes on.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) =>
            {
                LogFile.AddLogEx(e.Exception, "Program");
                MessageBox.Show(e.Exception.Message, MobConstants.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            ContextApp.PROGRAM_TYP = (ProgramFKTyp)Enum.Parse(typeof(ProgramFKTyp), ConfigurationManager.AppSettings["ProgramFkTyp"]);
            var context = new ContextApp();
            context.OpenDb(DbCore.DefaultDbPath);
            // The program's own sign-in is not in the repository: the system user is the program's user.
            context.LoginUser = DataLoaders.GetUser(context.DbSession, Environment.UserName);
            context.MainAppForm = new MainAppForm(context);
            Application.Run(context.MainAppForm);
        }
    }
}
