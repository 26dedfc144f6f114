using Meltalix.Data.ProgramFkItems;

namespace Fk.Insert.Classes
{
    /// <summary>
    /// A VAT register entry for InsERT GT: the document, its contractor and lines, posted to the
    /// register EwidencjaID, which must be of the entry's kind (purchase or sales).
    /// </summary>
    public class RejestrVatInsertItem : RejestrVatBase<PozycjaVat>
    {
        public int EwidencjaID { get; set; }
    }
}
