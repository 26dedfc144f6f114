/*
 * Holds one entity tied to a document through DocumentId, with its role, identifiers, address and
 * share, as a plain settable data model with no logic.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentEntity3Model
    {
        public int EntityId { get; set; }
        public int DocumentId { get; set; }
        public short? EntityType { get; set; }
        public int? EntityInternalId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// EntityRole is non-nullable, so an unset role reads as 0, unlike the nullable type
        /// fields.
        /// </summary>
        public byte EntityRole { get; set; }
        public string RoleDescription { get; set; }
        public string EORI { get; set; }
        public string Address { get; set; }
        public decimal? Share { get; set; }
        public byte? IdentifierType { get; set; }
        public string TaxIdCountry { get; set; }
        public string TaxId { get; set; }
        public string ClientNumber { get; set; }
        public string ContractorGLN { get; set; }

        /// <summary>
        /// All string properties start empty rather than null, except ContractorGLN, which stays
        /// null until set.
        /// </summary>
        public DocumentEntity3Model()
        {
            Name = string.Empty;
            RoleDescription = string.Empty;
            EORI = string.Empty;
            Address = string.Empty;
            TaxIdCountry = string.Empty;
            TaxId = string.Empty;
            ClientNumber = string.Empty;
        }
    }
}
