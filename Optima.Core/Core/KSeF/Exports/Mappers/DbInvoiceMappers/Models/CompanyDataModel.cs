/*
 * Holds the issuing company's contact, tax-id, address and registry values as plain settable
 * properties, with no logic of its own. Every string starts as null except SystemCurrency, so code
 * reading this model must treat an unset field as null rather than empty.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class CompanyDataModel
    {
        public string Email { get; set; }
        public string Phone { get; set; }
        public string StampTaxId { get; set; }
        public string CompanyTaxIdCountryCode { get; set; }
        public string StampFullName { get; set; }
        public string StampAddressCountryCode { get; set; }
        public string StampAddressVoivodeship { get; set; }
        public string StampAddressCounty { get; set; }
        public string StampAddressMunicipality { get; set; }
        public string StampAddressCity { get; set; }
        public string StampAddressStreet { get; set; }
        public string StampAddressHouseNumber { get; set; }
        public string StampAddressApartmentNumber { get; set; }
        public string StampAddressPostalCode { get; set; }
        public string StampAddressPostOffice { get; set; }
        /// <summary>
        /// Defaults to "PLN" when nothing assigns it; explicitly assigning null replaces that
        /// default.
        /// </summary>
        public string SystemCurrency { get; set; } = "PLN";
        public string EORI { get; set; }
        public string BDO { get; set; }
        public string REGON { get; set; }
        public string KRSNumber { get; set; }
        public string GLN { get; set; }
        public string CustomFooter { get; set; }
    }
}
