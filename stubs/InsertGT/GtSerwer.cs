// Stand-in for the InsERT GT program's automation server (its COM SDK): the company databases it
// holds, in memory, and the sign-in of an operator to one of them. On first use the server takes
// the company databases of InsertGT.json beside the program, when there is one.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace InsertGT
{
    public static class GtSerwer
    {
        private static readonly Dictionary<string, GtBaza> bazy = Wczytaj();

        /// <summary>The company databases of InsertGT.json beside the program; none without the file.</summary>
        private static Dictionary<string, GtBaza> Wczytaj()
        {
            var wczytane = new Dictionary<string, GtBaza>(StringComparer.OrdinalIgnoreCase);
            var plik = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InsertGT.json");
            if (File.Exists(plik))
                foreach (var baza in JsonConvert.DeserializeObject<List<GtBaza>>(File.ReadAllText(plik)))
                    wczytane[baza.Nazwa] = baza;
            return wczytane;
        }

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
