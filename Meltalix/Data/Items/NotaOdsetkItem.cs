using System;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// An interest note of the accounting program.
    /// </summary>
    public class NotaOdsetkItem
    {
        public string Numer { get; set; } = string.Empty;
        public DateTime Data { get; set; }
        public string PodmiotNazwa { get; set; } = string.Empty;
        public string PodmiotNip { get; set; } = string.Empty;
        public List<NotaOdsetkPozycjaItem> Pozycje { get; } = new List<NotaOdsetkPozycjaItem>();

        /// <summary>
        /// The interest of all positions.
        /// </summary>
        public decimal Razem => Pozycje.Sum(p => p.Odsetki);
    }
}
