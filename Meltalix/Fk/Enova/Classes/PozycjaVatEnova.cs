using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System.Collections.Generic;

namespace Fk.Enova.Classes
{
    /// <summary>
    /// A line of an enova VAT register document: amounts at one of enova's VAT rates.
    /// </summary>
    public class PozycjaVatEnova : PozycjaVatBase
    {
        public PozycjaVatEnova(List<StawkaVat> stawki_vat) : base(stawki_vat)
        {
        }

        /// <summary>
        /// The deduction of the line: 0 the first, 1 the second part of a split line.
        /// </summary>
        public int OdliczenieID { get; set; }
    }
}
