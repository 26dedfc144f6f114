/*
 * Supplies the country ISO table read from the embedded CSV resource "Meltalix.Data.KrajeISO.csv".
 * The file is parsed once, on the first read of KodyIso, and the list is cached in a static field
 * for the rest of the process. Later reads, such as Extension.IsIsoUE, get the same list instance.
 */
using Meltalix.Data.Items;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Meltalix.Data
{
    public static class KodysISO
    {
        private static List<IsoItem> kodyIso;
        public static List<IsoItem> KodyIso
        {
            get
            {
                // The load happens only while the field is null, so every later caller shares one
                // list.
                if (kodyIso == null)
                {
                    kodyIso = LoadKodyIso();
                }
                return kodyIso;
            }
        }

        private static List<IsoItem> LoadKodyIso()
        {
            StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Meltalix.Data.KrajeISO.csv"), Encoding.UTF8);
            List<IsoItem> l = new List<IsoItem>();
            string? s;
            while ((s = reader.ReadLine()) != null)
            {
                string[] linia = s.Split(';');
                // Only lines with exactly four semicolon-separated fields are kept: Iso2, Iso3,
                // country name and EU flag. Any other line is skipped without notice.
                if (linia.Length == 4)
                {
                    // IsUE is true only when the fourth field parses to 1. A fourth field that is
                    // not an integer makes Convert.ToInt32 throw, which fails the first read of
                    // KodyIso.
                    IsoItem o = new IsoItem()
                    {
                        Iso2 = linia[0],
                        Iso3 = linia[1],
                        Panstwo = linia[2],
                        IsUE = Convert.ToInt32(linia[3]) == 1
                    };
                    l.Add(o);
                }
            }
            return l;
        }

    }

}
