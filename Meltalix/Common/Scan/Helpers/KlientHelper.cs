using Meltalix.Business;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;

namespace Common.Scan.Helpers
{
    /// <summary>
    /// Checks a client before its documents are worked on.
    /// </summary>
    public static class KlientHelper
    {
        /// <summary>
        /// The client needs a NIP (its documents are found by it) and a folder (its files are kept
        /// there); missing lists what is not set, one a line.
        /// </summary>
        public static bool CheckClientMustBeParams(ContextApp context, DateTime okres, Kontrahenci klient, out string missing)
        {
            var braki = new List<string>();
            if (string.IsNullOrEmpty(klient.NIP)) braki.Add("NIP");
            if (string.IsNullOrEmpty(klient.FolderPath)) braki.Add("Katalog dokumentów");
            missing = string.Join("\n", braki);
            return braki.Count == 0;
        }
    }
}
