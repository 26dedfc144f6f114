namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// Shared address shape for carrier and shipment points; every field defaults to empty rather
    /// than null.
    /// </summary>
    public class DocumentKsefValuesAddress
    {
        /// <summary>
        /// KodKraju
        /// </summary>
        public string CountryCode { get; set; } = "";

        /// <summary>
        /// AdresL1
        /// </summary>
        public string AddressLine1 { get; set; } = "";

        /// <summary>
        /// AdresL2
        /// </summary>
        public string AddressLine2 { get; set; } = "";

        /// <summary>
        /// GLN
        /// </summary>
        public string GLN { get; set; } = "";
    }
}
