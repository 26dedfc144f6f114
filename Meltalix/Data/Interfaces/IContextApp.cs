using Meltalix.App;
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Diagnostics;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// The running program as its parts see it: the database session, the log, the main window and
    /// the signed-in user.
    /// </summary>
    public interface IContextApp
    {
        ISessionFactory SessionFactory { get; }
        ISession DbSession { get; }
        MainAppForm MainAppForm { get; }
        Process ApiProcess { get; set; }
        Users LoginUser { get; }

        void AddLogEx(string index, Exception ex);
    }
}
