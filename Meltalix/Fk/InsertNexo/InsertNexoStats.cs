/*
 * Counts, for one company database and one month, the owner settlements and the payroll entries,
 * split into employee and contract counts. GetKadryStat first loads the payroll list definitions
 * through GetDefListyPlac, which opens and closes its own connection. It then runs two SQL queries
 * on a second connection, against the database named by firma after NazwaBazy escapes it for use
 * inside brackets. Each definition's TypUmowy value decides which counter its entries are added
 * to.
 */
using Common.Enums;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Fk.InsertNexo
{
    public class InsertNexoStats : StatsFkCore, IStatsFk
    {
        public InsertNexoClass InsertNexo { get { return (InsertNexoClass)program; } }

        public InsertNexoStats(IProgramFKClass program) : base(program)
        {
            
        }

        #region IStatsFk Members

        public KadryIloscPracUmowItem GetKadryStat(string firma, DateTime dt, bool withZeroweEtaty = false)
        {
            var res = new KadryIloscPracUmowItem();
            var defListyPlac = GetDefListyPlac(firma);
            // The escaped name goes straight into the query text, between the square brackets of
            // each table reference.
            string baza = NazwaBazy(firma);

            using (var conn = InsertNexo.Sfera.PodajPolaczenie())
            {
                using (var cmd = conn.CreateCommand())
                {
                    // The month is written as the year, the month padded to two digits and a fixed
                    // day of 01, so March becomes -03-01 and matches only rows stored for the
                    // first of the month.
                    cmd.CommandText = string.Format("select count(*) FROM [{0}].[ModelDanychContainer].[RozliczeniaWlascicielskie] where MiesiacNaliczenia='{1}-{2:D2}-01'",
                    baza, dt.Year, dt.Month);

                    // The connection is opened once here and stays open for the second query,
                    // which reuses the same command.
                    conn.Open();
                    using (var rdr = cmd.ExecuteReader())
                    {
                        // count(*) returns a single row, so the loop reads that row and stops.
                        while (rdr.Read())
                        {
                            res.Wlasciciele = rdr.GetInt32(0);
                            break;
                        }
                    }

                    // The left join keeps lists that have no salary rows, and count over
                    // w.ListaWynagrodzen_Id then gives 0 for them because it skips nulls.
                    cmd.CommandText = "select Definicja_Id,count(w.ListaWynagrodzen_Id) Ilosc from [" + baza + "].[ModelDanychContainer].[ListyWynagrodzen] l " + string.Format("left join [{0}].[ModelDanychContainer].[Wynagrodzenia] w on l.Id=w.ListaWynagrodzen_Id " +
                    " where Miesiac='{1}-{2:D2}-01' group by Definicja_Id", baza, dt.Year, dt.Month);

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            int defId = rdr.GetInt32(0);
                            // Rows whose definition id is not among the loaded definitions add
                            // nothing to either counter.
                            var def = defListyPlac.FirstOrDefault(a => a.ID == defId);
                            if (def != null)
                            {
                                // Type 1 adds to the employee count and type 2 to the contract
                                // count, and any other type is ignored. Several definitions can
                                // share a type, so their counts are summed.
                                int typ = Convert.ToInt32(def.Wartosc);
                                switch (typ)
                                {
                                    case 2:
                                        res.IloscUmow += rdr.GetInt32(1);
                                        break;
                                    case 1:
                                        res.IloscPracownikow += rdr.GetInt32(1);
                                        break;
                                }
                            }

                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns every payroll list definition with its id in ID and its TypUmowy in Wartosc.
        /// </summary>
        List<DaneIdKodClass> GetDefListyPlac(string firma)
        {
            var res = new List<DaneIdKodClass>();

            using (var conn = InsertNexo.Sfera.PodajPolaczenie())
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select [Id], [TypUmowy] FROM [" + NazwaBazy(firma) + "].[ModelDanychContainer].[DefinicjeListPlac]";
                    conn.Open();
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // GetByte needs the TypUmowy column to come back as a single byte, or
                            // the read fails.
                            res.Add(new DaneIdKodClass{ID = Convert.ToInt32(rdr.GetInt32(0)), Wartosc=Convert.ToInt32(rdr.GetByte(1))});
                        }
                    }
                }
            }
            return res;
        }
        #endregion

        /// <summary>
        /// Doubles each closing bracket so the name stays inside a bracketed identifier. For
        /// example, a]b becomes a]]b, and a null name becomes empty.
        /// </summary>
        static string NazwaBazy(string firma)
        {
            return (firma ?? string.Empty).Replace("]", "]]");
        }
    }
}
