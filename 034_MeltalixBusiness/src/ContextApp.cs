using Common.Enums;
using Common.SimpleLogger;
using Meltalix.App;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Diagnostics;

namespace Meltalix.Business
{
    /// <summary>
    /// The running program: its database session, the chosen accounting program, the signed-in
    /// user and the main window.
    /// </summary>
    public class ContextApp : IContextApp
    {
        public static ProgramFKTyp PROGRAM_TYP { get; set; }
        public static string LastLoginUser { get; set; } = string.Empty;
        public static string LastLoginPassword { get; set; } = string.Empty;
        public static string API_KEY { get; set; } = string.Empty;
        /// <summary>
        /// The sales register a reverse-charge purchase's internal sales document went to last, and
        /// the one set as its default.
        /// </summary>
        public static string LastRejestr { get; set; } = string.Empty;
        public static string RejestrSprzedazyOdwrOb { get; set; } = string.Empty;
        /// <summary>
        /// Name of the Windows service that reads scanned documents (OCR).
        /// </summary>
        public static string ServiceName { get; set; } = "MeltalixSpyService";

        public ISessionFactory SessionFactory { get; private set; }
        public ISession DbSession { get; private set; }
        public MainAppForm MainAppForm { get; set; }
        public Process ApiProcess { get; set; }
        public Users LoginUser { get; set; }
        public Licencja Licencja { get; } = new Licencja();

        /// <summary>
        /// Opens the program database (creating it when new) and the session the modules share.
        /// </summary>
        public void OpenDb(string dbPath)
        {
            SessionFactory = DbCore.Init(dbPath);
            DbSession = SessionFactory.OpenSession();
        }

        public void AddLogEx(string index, Exception ex)
        {
            LogFile.AddLogEx(ex, index);
        }

        public void AddLog(string message)
        {
            LogFile.AddLog(message);
        }
    }
}
