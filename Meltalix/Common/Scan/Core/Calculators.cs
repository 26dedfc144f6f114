using Common.Enums;
using Meltalix.DB;
using NHibernate;

namespace Common.Scan.Core
{
    /// <summary>
    /// The cost of EVA's checking work.
    /// </summary>
    public static class Calculators
    {
        /// <summary>
        /// The cost of a second of work, from the hourly cost in the settings (0 when not set).
        /// </summary>
        public static decimal GetKosztPracyEvaSek(ISession session)
        {
            return ConfiguractionWrapper.GetConfigValue<decimal>(KonfiguracjaField.KOSZT_PRACY_EVA, session) / 3600;
        }

        public static decimal PoliczKosztPracy(decimal kosztSek, int sekundy)
        {
            return kosztSek * sekundy;
        }
    }
}
