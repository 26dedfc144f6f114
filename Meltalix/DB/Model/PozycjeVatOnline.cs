using Common.Enums;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// A line of an online invoice: its goods, quantity and prices, its VAT rate and amounts in PLN
    /// and in the invoice currency.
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
        public virtual string NazwaTowaru { get; set; }
        public virtual decimal? Ilosc { get; set; }
        public virtual string JednMiary { get; set; }
        public virtual decimal? CenaNetto { get; set; }
        public virtual decimal? CenaZakupuWaluta { get; set; }
        public virtual string PKWIU { get; set; }
    }
}
