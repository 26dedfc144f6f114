/*
 * Transport kind as a nullable numeric code plus a free-text description for another kind, empty
 * by default.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentKsefValuesTransportType
    {
        /// <summary>
        /// tkRodzajTransportu
        /// </summary>
        public int? TransportType { get; set; }

        /// <summary>
        /// OpisInnegoRodzajuTransportu
        /// </summary>
        public string OtherTransportDescription { get; set; } = "";
    }
}
