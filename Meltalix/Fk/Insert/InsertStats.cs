using InsertGT;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Linq;

namespace Fk.Insert
{
    /// <summary>
    /// Statistics read from InsERT GT.
    /// </summary>
    public class InsertStats : StatsFkCore, IStatsFk
    {
        public InsertClass Insert { get { return (InsertClass)program; } }

        public InsertStats(IProgramFKClass program) : base(program)
        {
        }

        /// <summary>
        /// Contracts of the company firma in force in the month of dt, read with the signed-in
        /// operator: employment contracts (zero-time ones only withZeroweEtaty) and civil-law
        /// contracts. Owners are not counted.
        /// </summary>
        public KadryIloscPracUmowItem GetKadryStat(string firma, DateTime dt, bool withZeroweEtaty = false)
        {
            var od = new DateTime(dt.Year, dt.Month, 1);
            var umowy = GtSerwer.Zaloguj(firma, Insert.USER, Insert.PASS).Pracownicy
                .Where(p => p.Od < od.AddMonths(1) && (p.Do == null || p.Do >= od)).ToList();
            return new KadryIloscPracUmowItem
            {
                IloscPracownikow = umowy.Count(p => p.UmowaOPrace && (withZeroweEtaty || p.Etat > 0)),
                IloscUmow = umowy.Count(p => !p.UmowaOPrace)
            };
        }
    }
}
