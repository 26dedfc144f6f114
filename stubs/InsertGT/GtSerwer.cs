// Stand-in for the InsERT GT program's automation server (its COM SDK): the company databases it
// holds, in memory, and the sign-in of an operator to one of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsertGT
{
    public static class GtSerwer
    {
        private static readonly Dictionary<string, GtBaza> bazy = new Dictionary<string, GtBaza>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Names of the company databases.</summary>
        public static List<string> Bazy
        {
            get { lock (bazy) return bazy.Keys.ToList(); }
        }

        /// <summary>The company database of that name; a new, empty one when there is none yet.</summary>
        public static GtBaza Baza(string nazwa)
        {
            lock (bazy)
            {
                if (!bazy.TryGetValue(nazwa, out var baza))
                    bazy[nazwa] = baza = new GtBaza { Nazwa = nazwa };
                return baza;
            }
        }

        /// <summary>Signs the operator in to an existing company; throws on an unknown company, operator or a wrong password.</summary>
        public static GtBaza Zaloguj(string nazwa, string operatorGt, string haslo)
        {
            GtBaza baza;
            lock (bazy)
            {
                if (!bazy.TryGetValue(nazwa ?? string.Empty, out baza))
                    throw new Exception("Brak podmiotu " + nazwa);
            }
            if (!baza.Operatorzy.TryGetValue(operatorGt ?? string.Empty, out var h) || h != (haslo ?? string.Empty))
                throw new Exception("Nieprawidłowy operator lub hasło");
            return baza;
        }
    }
}
