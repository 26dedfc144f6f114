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
        /// Opens the program database (creating it when new) and the session the modules share, and
        /// finds the accounting office among its clients.
        /// </summary>
        public void OpenDb(string dbPath)
        {
            SessionFactory = DbCore.Init(dbPath);
            DbSession = SessionFactory.OpenSession();
            // The office's own company in the accounting program is the setting FaktobotFkGlownaBaza.
            BiuroRachunkowe = DataLoaders.GetClient(DbSession, ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.FaktobotFkGlownaBaza, DbSession));
        }

        public void AddLogEx(string index, Exception ex)
        {
            LogFile.AddLogEx(ex, index);
        }

        public void AddLog(string message)
        {
            LogFile.AddLog(message);
        }

        /// <summary>
        /// The accounting office itself as a client of the program: its OptimaLogin names the
        /// office's own company in the accounting program.
        /// </summary>
        public Kontrahenci BiuroRachunkowe { get; set; }

        private System.Windows.Forms.Form waiter;

        /// <summary>
        /// Shows a small window telling the user to wait, until CloseWaiter.
        /// </summary>
        public void ShowWaiter(string caption, string description, System.Windows.Forms.Control owner)
        {
            CloseWaiter();
            waiter = new System.Windows.Forms.Form { Text = caption, ControlBox = false, ShowInTaskbar = false, Size = new System.Drawing.Size(320, 90),
                StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen, FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow };
            waiter.Controls.Add(new System.Windows.Forms.Label { Text = description, Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            waiter.Show(owner?.FindForm());
            waiter.Refresh();
        }

        public void CloseWaiter()
        {
            waiter?.Close();
            waiter = null;
        }
    }
}
