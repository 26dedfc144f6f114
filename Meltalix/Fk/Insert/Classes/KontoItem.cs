namespace Fk.Insert.Classes
{
    /// <summary>
    /// A line of a decree (bookkeeping entry) of InsERT GT: the account and the amount posted to it,
    /// in zloty and in the document's currency, with its description.
    /// </summary>
    public class KontoItem
    {
        public string Konto { get; set; }
        public decimal KwotaPln { get; set; }
        public decimal KwotaWaluta { get; set; }
        public string Opis { get; set; }
    }
}
