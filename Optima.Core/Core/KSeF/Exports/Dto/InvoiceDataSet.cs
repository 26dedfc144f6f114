/*
 * Gathers the data read for one invoice export into a single object: one header and one company
 * record, plus collections for elements, VAT, attributes, cash advances, order info, order
 * elements, payments, JPK codes, settled advances and further entities.
 */
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports.Dto
{
    public sealed class InvoiceDataSet
    {
        /// <summary>
        /// No constructor or initializer sets these properties, so every member is null until
        /// assigned and consumers must check each one.
        /// </summary>
        public DocumentHeaderModel DocumentHeader { get; set; }
        public IEnumerable<DocumentElementModel> DocumentElements { get; set; }
        public IEnumerable<DocumentVatModel> DocumentVat { get; set; }
        public IEnumerable<DocumentAttributeModel> DocumentAttributes { get; set; }
        public IEnumerable<DocumentCashAdvanceModel> DocumentCashAdvances { get; set; }
        public IEnumerable<DocumentOrderInfoModel> DocumentOrderInfo { get; set; }
        public IEnumerable<DocumentOrderElementModel> DocumentOrderElements { get; set; }
        public IEnumerable<DocumentPaymentModel> DocumentPayments { get; set; }
        public IEnumerable<DocumentJpkCodeModel> DocumentJpkCodes { get; set; }
        public IEnumerable<DocumentSettledCashAdvanceModel> DocumentSettledCashAdvances { get; set; }
        public CompanyDataModel CompanyData { get; set; }
        public IEnumerable<DocumentEntity3Model> DocumentEntities3 { get; set; }
    }
}
