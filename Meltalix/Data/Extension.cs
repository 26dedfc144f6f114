/*
 * Extension helpers: one checks a contractor's ISO code against the EU flags in KodysISO, the
 * other hashes a Guid into an int.
 */
using Meltalix.Data.Items;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Meltalix.Data
{
    public static class Extension
    {
        /// <summary>
        /// An empty or null IsoCode returns false. Otherwise the code must match an Iso2 entry
        /// exactly, with case counting, and that entry must be flagged IsUE.
        /// </summary>
        public static bool IsIsoUE(this KontrahentItem k)
        {
            if (String.IsNullOrEmpty(k.IsoCode))
            {
                return false;
            }
            return KodysISO.KodyIso.Any(a => a.Iso2 == k.IsoCode && a.IsUE == true);
        }

        /// <summary>
        /// Hashes the Guid's 16 bytes with MD5 and reads the first 4 bytes as an Int32. The same
        /// Guid always gives the same int, but different Guids can give equal ints.
        /// </summary>
        public static int GuidToInt(this Guid guid)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hashBytes = md5.ComputeHash(guid.ToByteArray());
                return BitConverter.ToInt32(hashBytes, 0);
            }
        }
    }
}
