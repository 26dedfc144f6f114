/*
 * Holds the taxpayer section of the declaration as JSON-mapped properties. One non-serialized
 * switch, IdentityDocumentType, decides through Newtonsoft's conditional-serialization hooks
 * whether the NIP or the PESEL key is written. One derived property copies the country code into
 * the foreign-ID country only for certain taxpayer types. Text fields start empty so output
 * carries no nulls.
 */
using Newtonsoft.Json;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel.Pit11V29
{
    public class Pit11V29TaxpayerDto
    {
        [JsonProperty("Koszty_uzyskania")]
        public int TaxDeductibleCosts { get; set; }

        [JsonProperty("Nazwisko")]
        public string LastName { get; set; }

        [JsonProperty("Imie")]
        public string Name { get; set; }

        [JsonProperty("Data_urodzenia")]
        public string BirthDateString { get; set; }

        [JsonProperty("Rodzaj_podatnika")]
        public int TaxpayerType { get; set; }
        
        /// <summary>
        /// This value is never written; it picks the identifier. 0, the default, writes PESEL only,
        /// any positive value writes NIP only, and a negative value writes neither.
        /// </summary>
        [JsonIgnore]
        public int IdentityDocumentType { get; set; }

        [JsonProperty("NIP")]
        public string TaxIdentificationNumber { get; set; }

        /// <summary>
        /// Newtonsoft calls a method named ShouldSerialize plus a property name before writing that
        /// property, so this decides whether the NIP key appears at all; e.g. IdentityDocumentType
        /// 2 writes NIP and drops PESEL.
        /// </summary>
        public bool ShouldSerializeTaxIdentificationNumber()
        {
            return IdentityDocumentType > 0;
        }

        [JsonProperty("PESEL")]
        public string Pesel { get; set; }

        public bool ShouldSerializePesel()
        {
            return IdentityDocumentType == 0;
        }

        [JsonProperty("Wojewodztwo")]
        public string Voivodeship { get; set; }

        [JsonProperty("Powiat")]
        public string County { get; set; }

        [JsonProperty("Gmina")]
        public string District { get; set; }

        [JsonProperty("Ulica")]
        public string Street { get; set; }

        [JsonProperty("Nr_domu")]
        public string StreetNumber { get; set; }

        [JsonProperty("Nr_lokalu")]
        public string ApartmentNumber { get; set; }

        [JsonProperty("Miejscowosc")]
        public string City { get; set; }

        [JsonProperty("Kod_pocztowy")]
        public string ZipCode { get; set; }

        [JsonProperty("Kraj")]
        public string CountryCode { get; set; }

        [JsonProperty("Zagr_nr_identyf")]
        public string ForeignIdNumber { get; set; }

        [JsonProperty("Rodzaj_nr_identyf")]
        public string ForeignIdType { get; set; }

        /// <summary>
        /// It is computed on every read and has no setter, so it is only written, never read back.
        /// TaxpayerType 2 or more copies CountryCode, while 0 or 1 gives an empty string.
        /// </summary>
        [JsonProperty("Kraj_wyd_nr_identyf")]
        public string ForeignIdCountry => TaxpayerType > 1 ? CountryCode : string.Empty;

        /// <summary>
        /// Empty strings keep unused text fields from serializing as null. The ints start at 0, so
        /// a new instance writes PESEL rather than NIP.
        /// </summary>
        public Pit11V29TaxpayerDto()
        {
            LastName = string.Empty;
            Name = string.Empty;
            BirthDateString = string.Empty;
            TaxIdentificationNumber = string.Empty;
            Pesel = string.Empty;
            Voivodeship = string.Empty;
            County = string.Empty;
            District = string.Empty;
            Street = string.Empty;
            StreetNumber = string.Empty;
            ApartmentNumber = string.Empty;
            City = string.Empty;
            ZipCode = string.Empty;
            CountryCode = string.Empty;
            ForeignIdNumber = string.Empty;
            ForeignIdType = string.Empty;
        }
    }
}
