using NHibernate;
using System.Collections.Generic;

namespace Meltalix.DB
{
    /// <summary>
    /// Re-reads loaded entities from the database.
    /// </summary>
    public static class EntityListExtensions
    {
        public static void RefreshEntityList<T>(this IList<T> list, ISession session)
        {
            foreach (var item in list)
                session.Refresh(item);
        }
    }
}
