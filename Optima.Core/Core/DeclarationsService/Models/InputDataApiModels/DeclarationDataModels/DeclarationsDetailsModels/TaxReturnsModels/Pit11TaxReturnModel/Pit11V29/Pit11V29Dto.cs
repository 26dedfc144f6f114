using Newtonsoft.Json;
using System.Collections.Generic;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel.Pit11V29
{
    /// <summary>
    /// Pit11 data transfer object for version 29
    /// </summary>
    internal sealed class Pit11V29Dto : IDeclarationDetails, IDeclarationAttachments
    {
        /// <summary>
        /// Taxpayer's signature.
        /// </summary>
        [JsonProperty("Podpis_platnika")]
        public string TaxpayerSignature { get; set; } = string.Empty;

        /// <summary>
        /// Authorized person's signature.
        /// </summary>
        [JsonProperty("Podpis_upowaznionego")]
        public string AuthorizedPersonSignature { get; set; } = string.Empty;

        /// <summary>
        /// Declaration header.
        /// </summary>
        [JsonProperty("Naglowek")]
        public Pit11V29HeaderDto DeclarationDataHeader { get; set; } = new Pit11V29HeaderDto();

        /// <summary>
        /// Taxpayer's details.
        /// </summary>
        [JsonProperty("Dane_podatnika")]
        public Pit11V29TaxpayerDto Taxpayer { get; set; } = new Pit11V29TaxpayerDto();

        /// <summary>
        /// Taxpayer's income.
        /// </summary>
        [JsonProperty("Dochody_podatnika")]
        public TaxpayerIncome TaxpayerIncome { get; set; } = new TaxpayerIncome();

        /// <summary>
        /// Attachments associated with this declaration.
        /// </summary>
        [JsonIgnore]
        public List<object> Attachments { get; set; } = new List<object>();
    }
}
