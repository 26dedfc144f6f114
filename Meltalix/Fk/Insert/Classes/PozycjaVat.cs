using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System.Collections.Generic;

namespace Fk.Insert.Classes
{
    /// <summary>
    /// A line of an InsERT GT VAT register entry: net, VAT and gross at one of the program's rates.
    /// </summary>
    public class PozycjaVat : PozycjaVatBase
    {
        public PozycjaVat(List<StawkaVat> stawkiVat) : base(stawkiVat)
        {
        }

        /// <summary>
        /// The purchase or sales kind of the line (Wartosc of the program's kinds).
        /// </summary>
        public int RodzajID { get; set; }
    }
}
