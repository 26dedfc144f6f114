/*
 * Carrier data for a transport section. The identifier type is a nullable number and the
 * identifier and name are strings. Address starts as an empty instance, so nested fields can be
 * set without a null check.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentKsefValuesCarrier
    {
        /// <summary>
        /// NrIdPrzewoznika
        /// </summary>
        public int? TaxIdentifierType { get; set; }

        /// <summary>
        /// NrIdPrzewoznika
        /// </summary>
        public string TaxIdentifier { get; set; } = "";

        /// <summary>
        /// NazwaPrzewoznika
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// AdresPrzewoznika
        /// </summary>
        public DocumentKsefValuesAddress Address { get; set; } = new DocumentKsefValuesAddress();
    }
}
