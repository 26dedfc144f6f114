using Meltalix.DB.Model;
using System;
using System.Collections.Generic;

namespace Common.Konektor.Interfaces
{
    /// <summary>
    /// Contract for building online invoices for the Klient account and fetching sales invoices for
    /// a period.
    /// </summary>
    public interface IFakturaOnlineCreator
    {
        // atrybuty
        Kontrahenci Klient { get; set; }
        /// <summary>
        /// Get-only, so callers read the resulting list but cannot replace it.
        /// </summary>
        List<FakturyOnline> Faktury { get; }
        // metody
        void Create(object item, string session_key);

        /// <summary>
        /// Pobiera faktury sprzedaży za dany okres
        /// </summary>
        void DownloadInvoices(DateTime okres);
    }
}
