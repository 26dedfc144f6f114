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
            ContextApp.PROGRAM_TYP = (ProgramFKTyp)Enum.Parse(typeof(ProgramFKTyp), ConfigurationManager.AppSettings["ProgramFkTyp"]);
            var context = new ContextApp();
            context.OpenDb(DbCore.DefaultDbPath);
            context.MainAppForm = new MainAppForm();
            Application.Run(context.MainAppForm);
        }
    }
}
