using Meltalix.DB.Extensions;
using Meltalix.DB.Model;
using NHibernate;
using NHibernate.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.DB
{
    /// <summary>
    /// Common reads of the program database.
    /// </summary>
    public static class DataLoaders
    {
        /// <summary>
        /// Clients ordered by login; only active ones when tylkoAktywni, and deleted ones only when
        /// zUsunietymi.
        /// </summary>
        public static List<Kontrahenci> LoadKontrahenci(ISession session, bool tylkoAktywni, bool zUsunietymi)
        {
            var q = session.Query<Kontrahenci>();
            if (tylkoAktywni)
            {
                q = q.Where(k => k.Aktywny);
            }
            if (!zUsunietymi)
            {
                q = q.Where(k => !k.Usuniety);
            }
            return q.OrderBy(k => k.OptimaLogin).ToList();
        }

        /// <summary>
        /// Active users ordered by name.
        /// </summary>
        public static List<UserExt> UsersActiveExt(ISession session)
        {
            return session.Query<Users>().Where(u => u.Aktywny).OrderBy(u => u.Name).ToList()
                .Select(u => new UserExt { User = u }).ToList();
        }

        /// <summary>
        /// The active client whose login is the accounting program's company name, or null.
        /// </summary>
        public static Kontrahenci GetClient(ISession session, string login)
        {
            return session.Query<Kontrahenci>().FirstOrDefault(k => k.Aktywny && k.OptimaLogin == login);
        }

        /// <summary>
        /// The user of that name; a new active user when there is none.
        /// </summary>
        public static Users GetUser(ISession session, string name)
        {
            var user = session.Query<Users>().FirstOrDefault(u => u.Name == name);
            if (user == null)
            {
                user = new Users { Name = name };
                using (var transaction = session.BeginTransaction())
                {
                    session.Save(user);
                    transaction.Commit();
                }
            }
            return user;
        }
    }
}
