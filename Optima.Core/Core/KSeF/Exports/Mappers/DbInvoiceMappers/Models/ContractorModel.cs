/*
 * Carries one contractor's identifiers, names, address and contact values as a settable property
 * bag with no behaviour. Unlike the company model, every string property here starts as an empty
 * string, so an unset field reads as empty rather than null unless null is assigned.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class ContractorModel
    {
        /// <summary>
        /// Reads 0 when not set, since it has no initialiser.
        /// </summary>
        public int ContractorId { get; set; }
        public string Name1 { get; set; } = string.Empty;
        public string Name2 { get; set; } = string.Empty;
        public string Name3 { get; set; } = string.Empty;
        public string TaxIdCountry { get; set; } = string.Empty;
        public string TaxId { get; set; } = string.Empty;
        public string Voivodeship { get; set; } = string.Empty;
        public string County { get; set; } = string.Empty;
        public string Municipality { get; set; } = string.Empty;
        public string Street { get; set; } = string.Empty;
        public string HouseNumber { get; set; } = string.Empty;
        public string ApartmentNumber { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string PostalCode { get; set; } = string.Empty;
        public string PostOffice { get; set; } = string.Empty;
        public string GLN { get; set; } = string.Empty;
        public string EORI { get; set; } = string.Empty;
        public string Phone { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string InternalId { get; set; } = string.Empty;
    }
}
