using Common.Enums;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A VAT line of an online invoice: its rate and amounts in PLN and in the invoice currency.
    /// </summary>
    public class PozycjeVatOnline
    {
        public virtual int ID { get; set; }
        public virtual FakturyOnline FakturaOnline { get; set; }
        public virtual StawkaVatSymbol? StawkaVat { get; set; }
        public virtual decimal? WartoscNetto { get; set; }
        public virtual decimal? WartoscVat { get; set; }
        public virtual decimal? WartoscBrutto { get; set; }
        public virtual decimal? WartoscNettoWaluta { get; set; }
        public virtual decimal? WartoscVatWaluta { get; set; }
        public virtual decimal? WartoscBruttoWaluta { get; set; }
    }
}
