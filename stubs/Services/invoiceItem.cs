// Stand-in for the program's SOAP invoice service: a VAT line of an invoice as its data contract
// gives it (goods, quantity, unit and prices, rate symbol, amounts in PLN and in the invoice
// currency).
namespace Meltalix.Business.ExternalApi
{
    public class invoiceItem
    {
        /// <summary>
        /// "23", "8", "5", "0", "zw", "np".
        /// </summary>
        public string vatRate { get; set; }
        public decimal net { get; set; }
        public decimal vat { get; set; }
        public decimal gross { get; set; }
        public decimal netCurrency { get; set; }
        public decimal vatCurrency { get; set; }
        public decimal grossCurrency { get; set; }
        public string name { get; set; }
        public decimal quantity { get; set; }
        public string unit { get; set; }
        /// <summary>
        /// Net price of one unit.
        /// </summary>
        public decimal unitNet { get; set; }
        /// <summary>
        /// Purchase price of one unit in the invoice currency.
        /// </summary>
        public decimal? purchasePriceCurrency { get; set; }
        public string pkwiu { get; set; }
    }
}
