/*
 * Serves as the root object of a PIT-11 declaration body, combining two signature strings, the
 * Pit11V29 header, the taxpayer data and the income tree under their JSON keys. It also fills the
 * declaration-details and attachments contracts. Attachments are held beside the data but kept out
 * of the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel.Pit11V29;

namespace DeclarationDetailsRuntime
{
    internal sealed class DeclarationDetailsRecord : IDeclarationDetails, IDeclarationAttachments
    {
        private string _taxpayerSignature;
        private string _authorizedPersonSignature;

        #region Files fields

        /// <summary>
        /// This field is typed to the Pit11V29 header, so the record carries only that header
        /// shape; DeclarationDataHeader exposes it.
        /// </summary>
        private Pit11V29HeaderDto _declarationDataHeaderDto;

        #endregion

        [JsonProperty("Podpis_platnika")]
        public string TaxpayerSignature
        {
            get => _taxpayerSignature;
            set => _taxpayerSignature = value;
        }

        [JsonProperty("Podpis_upowaznionego")]
        public string AuthorizedPersonSignature
        {
            get => _authorizedPersonSignature;
            set => _authorizedPersonSignature = value;
        }

        [JsonProperty("Naglowek")]
        public Pit11V29HeaderDto DeclarationDataHeader
        {
            get => _declarationDataHeaderDto;
            set => _declarationDataHeaderDto = value;
        }

        [JsonProperty("Dane_podatnika")]
        public Pit11V29TaxpayerDto Taxpayer { get; set; }

        [JsonProperty("Dochody_podatnika")]
        public TaxpayerIncome TaxpayerIncome { get; set; }

        /// <summary>
        /// This is never part of the serialized output. List&lt;object&gt; accepts attachments of
        /// any type.
        /// </summary>
        [JsonIgnore]
        public List<object> Attachments { get; set; }

        /// <summary>
        /// Every member starts non-null, so a new record serializes to a full skeleton of empty
        /// sections and can be filled without null checks.
        /// </summary>
        public DeclarationDetailsRecord()
        {
            _taxpayerSignature = string.Empty;
            _authorizedPersonSignature = string.Empty;
            _declarationDataHeaderDto = new Pit11V29HeaderDto();
            Taxpayer = new Pit11V29TaxpayerDto();
            TaxpayerIncome = new TaxpayerIncome();
            Attachments = new List<object>();
        }
    }
}
