/*
 * Holds the Pit11V29 header section and ties each property to its JSON key through Newtonsoft
 * attributes, so serialized keys follow the attribute strings rather than the C# names. The
 * declaration record exposes it as its header, and it fills the IDeclarationDataHeader contract.
 */
using Newtonsoft.Json;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel.Pit11V29
{
    public class Pit11V29HeaderDto : IDeclarationDataHeader
    {
        [JsonProperty("NIP")]
        public string TaxIdentificationNumber { get; set; }

        [JsonProperty("Rok")]
        public int Year { get; set; }

        [JsonProperty("Cel_zlozenia")]
        public int PurposeOfFilling { get; set; }

        [JsonProperty("Kod_US")]
        public string TaxOfficeCode { get; set; }

        [JsonProperty("PESEL")]
        public string Pesel { get; set; }

        [JsonProperty("Nr_informacji")]
        public int InformationNumber { get; set; }

        [JsonProperty("Rodzaj_skladajacego")]
        public int TaxReturnFillerType { get; set; }

        [JsonProperty("Nazwisko_imie_data_ur_skladajacego")]
        public FillerData FillerData { get; set; }

        [JsonProperty("Nazwa_Pelna")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Every string and the nested FillerData get non-null values, so a fresh header serializes
        /// with empty strings instead of nulls; Year and InformationNumber stay 0.
        /// </summary>
        public Pit11V29HeaderDto()
        {
            TaxIdentificationNumber = string.Empty;
            // PurposeOfFilling is the only number given a non-zero default, so callers needing
            // another value must overwrite it.
            PurposeOfFilling = 1;
            TaxOfficeCode = string.Empty;
            Pesel = string.Empty;
            FillerData = new FillerData();
            CompanyName = string.Empty;
        }
    }
}
