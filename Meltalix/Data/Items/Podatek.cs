using Meltalix.Data.Interfaces;
using System;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A tax record of a company read for a declaration.
    /// </summary>
    public class Podatek
    {
        public DaneDeklaracji DaneDeklaracji { get; set; }
        /// <summary>
        /// The declaration the tax comes from.
        /// </summary>
        public IDeklaracjaItem Deklaracja { get; set; }
        /// <summary>
        /// The period as yyyyMM digits.
        /// </summary>
        public string Okres { get; set; } = string.Empty;
        /// <summary>
        /// The day the tax is due.
        /// </summary>
        public DateTime? Termin { get; set; }
    }
}
