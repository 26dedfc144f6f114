using CDNPrac;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Linq;

namespace Fk.Optima
{
    /// <summary>
    /// Payroll counts of a company read from the host's HR records.
    /// </summary>
    public class OptimaStats : StatsFkCore, IStatsFk
    {
        public OptimaClass Optima { get { return (OptimaClass)program; } }

        public OptimaStats(IProgramFKClass program) : base(program)
        {
        }

        /// <summary>
        /// Counts the people whose record is in force in some day of dt's month: employees (those
        /// on a zero-time contract only with withZeroweEtaty), contractors and owners.
        /// </summary>
        public KadryIloscPracUmowItem GetKadryStat(string firma, DateTime dt, bool withZeroweEtaty = false)
        {
            var od = new DateTime(dt.Year, dt.Month, 1);
            var doDnia = od.AddMonths(1).AddDays(-1);
            var res = new KadryIloscPracUmowItem();
            foreach (var p in Optima.Obiekty<Pracownik>("CDN.Pracownicy", Optima.ZalogujFirme(firma)))
            {
                var historie = p.Historie.Where(h => h.DataOd <= doDnia && (h.DataDo == null || h.DataDo >= od)).ToList();
                if (historie.Count == 0)
                    continue;
                switch (p.Typ)
                {
                    case 1:
                        if (withZeroweEtaty || historie.Any(h => h.Etat > 0))
                            res.IloscPracownikow++;
                        break;
                    case 2:
                        res.Wlasciciele++;
                        break;
                    case 3:
                        res.IloscUmow++;
                        break;
                }
            }
            return res;
        }
    }
}
