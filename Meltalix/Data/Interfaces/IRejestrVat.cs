using Meltalix.Data.Items;
using System;
using System.Collections.Generic;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A VAT register entry of any accounting program.
    /// </summary>
    public interface IRejestrVat
    {
        int ID { get; }
        /// <summary>
        /// Both dates are nullable; an entry may lack them.
        /// </summary>
        DateTime? DataOperacji { get; }
        DateTime? DataDokumentu { get; }
        string NumerDokumentu { get; }
        string IdKsiegowe { get; }
        IKontrahentItem Kontrahent { get; }
        ValueItem Waluta { get; }
        /// <summary>
        /// Totals of the whole entry, kept beside the per-line amounts in Pozycje.
        /// </summary>
        decimal RazemNetto { get; }
        decimal RazemVat { get; }
        decimal RazemBrutto { get; }
        List<IPozycjaRvatItem> Pozycje { get; }
    }
}
