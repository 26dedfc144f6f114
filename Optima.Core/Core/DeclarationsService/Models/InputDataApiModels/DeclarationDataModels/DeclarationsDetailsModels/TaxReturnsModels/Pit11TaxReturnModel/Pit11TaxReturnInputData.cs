using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels;
using System;
using System.Collections.Generic;

namespace Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel
{
    /// <summary>
    /// Input data model for Pit11 tax return declaration
    /// </summary>
    internal sealed class Pit11TaxReturnInputData : IDeclarationDetails, IDeclarationAttachments
    {
        /// <summary>
        /// Gets or sets the purpose of filling the declaration
        /// </summary>
        [DeklElemMapping(100107, "Cel złożenia deklaracji", DeklElemValueType.Integer)]
        public int PurposeOfFilling { get; set; }

        /// <summary>
        /// Gets or sets the start date of the declaration period
        /// </summary>
        [DeklElemMapping(100004, "Od", DeklElemValueType.DateTime)]
        public DateTime DateFrom { get; set; }

        /// <summary>
        /// Gets or sets the end date of the declaration period
        /// </summary>
        [DeklElemMapping(100005, "Do", DeklElemValueType.DateTime)]
        public DateTime DateTo { get; set; }

        /// <summary>
        /// Gets or sets the taxpayer's signature
        /// </summary>
        public string TaxpayerSignature { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the authorized person's signature
        /// </summary>
        public string AuthorizedPersonSignature { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the declaration data header
        /// </summary>
        public DeclarationDataHeader DeclarationDataHeader { get; set; } = new DeclarationDataHeader();

        /// <summary>
        /// Gets or sets the taxpayer information
        /// </summary>
        public Taxpayer Taxpayer { get; set; } = new Taxpayer();

        /// <summary>
        /// Gets or sets the taxpayer's income information
        /// </summary>
        public TaxpayerIncome TaxpayerIncome { get; set; } = new TaxpayerIncome();

        /// <summary>
        /// Gets or sets the list of attachments associated with this declaration
        /// </summary>
        public List<object> Attachments { get; set; } = new List<object>();
    }
}
