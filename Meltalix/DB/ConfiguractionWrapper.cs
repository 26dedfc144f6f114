using Common.Enums;
using Meltalix.DB.Model;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Configuration;
using System.Linq;

namespace Meltalix.DB
{
    /// <summary>
    /// Reads and writes the program's settings (table Konfiguracja), one row for each field.
    /// </summary>
    public static class ConfiguractionWrapper
    {
        /// <summary>
        /// The field's value converted to T: the database's, else the appSettings entry of the
        /// field's name that ships with the program; default(T) when neither holds one.
        /// </summary>
        public static T GetConfigValue<T>(KonfiguracjaField field, ISession session)
        {
            var pole = field.ToString();
            var wartosc = session.Query<Konfiguracja>().FirstOrDefault(k => k.Pole == pole)?.Wartosc ?? ConfigurationManager.AppSettings[pole];
            if (wartosc == null)
            {
                return default(T);
            }
            return (T)Convert.ChangeType(wartosc, typeof(T));
        }

        public static void SetConfigValue(KonfiguracjaField field, object value, ISession session)
        {
            var pole = field.ToString();
            var row = session.Query<Konfiguracja>().FirstOrDefault(k => k.Pole == pole) ?? new Konfiguracja { Pole = pole };
            row.Wartosc = Convert.ToString(value);
            using (var transaction = session.BeginTransaction())
            {
                session.SaveOrUpdate(row);
                transaction.Commit();
            }
        }
    }
}
