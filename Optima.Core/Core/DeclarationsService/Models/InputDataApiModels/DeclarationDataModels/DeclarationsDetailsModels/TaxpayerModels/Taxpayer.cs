/*
 * Taxpayer data model whose serialized shape depends on its own values. Json.NET's ShouldSerialize
 * convention drops either the tax identification number or the Pesel, depending on
 * IdentityDocumentType. Two read-only properties derive their text from other fields.
 */
using System;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels
{
    public class Taxpayer
    {
        public int Id { get; set; }

        public int TaxDeductibleCosts { get; set; }

        public string LastName { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// A null BirthDate gives an empty string, and 1990-05-01 gives "1990-05-01T00:00:00",
        /// because the time part is always written.
        /// </summary>
        public string BirthDateString => BirthDate?.ToString("yyyy-MM-ddTHH:mm:ss") ?? string.Empty;

        public DateTime? BirthDate { get; set; }

        public int TaxpayerType { get; set; }

        public int IdentityDocumentType { get; set; }

        public string TaxIdentificationNumber { get; set; } = string.Empty;

        /// <summary>
        /// IdentityDocumentType 0 serializes only Pesel, any positive value serializes only this
        /// number, and a negative value serializes neither.
        /// </summary>
        public bool ShouldSerializeTaxIdentificationNumber() => IdentityDocumentType > 0;

        public string Pesel { get; set; } = string.Empty;

        public bool ShouldSerializePesel() => IdentityDocumentType == 0;

        public string Voivodeship { get; set; } = string.Empty;

        public string County { get; set; } = string.Empty;

        public string District { get; set; } = string.Empty;

        public string Street { get; set; } = string.Empty;

        public string StreetNumber { get; set; } = string.Empty;

        public string ApartmentNumber { get; set; } = string.Empty;

        public string City { get; set; } = string.Empty;

        public string ZipCode { get; set; } = string.Empty;

        public string CountryCode { get; set; } = string.Empty;

        public string ForeignIdNumber { get; set; } = string.Empty;

        public string ForeignIdType { get; set; } = string.Empty;

        /// <summary>
        /// The country is repeated here only for TaxpayerType above 1. Type 2 with CountryCode "DE"
        /// gives "DE", and type 1 gives an empty string.
        /// </summary>
        public string ForeignIdCountry => TaxpayerType > 1 ? CountryCode : string.Empty;

        public string Gender { get; set; } = "M";

        public int PitExemption { get; set; }

        public double TaxDeductibleCostsMultiplier { get; set; }

        public double TaxDeductibleCostsPercentage { get; set; }

        public int TaxOfficeId { get; set; }
    }
}
