/*
 * Pairs a nullable decimal rate with a currency code string defaulting to empty.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentKsefValuesContractualExchangeRate
    {
        public decimal? ExchangeRate { get; set; }

        public string Currency { get; set; } = "";
    }
}
