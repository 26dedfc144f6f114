using System;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// VAT summary for one rate; amounts are kept both in the invoice currency and in PLN.
    /// </summary>
    public class DocumentVatModel
    {
        /// <summary>
        /// Stawka
        /// </summary>
        public decimal VatRate { get; set; }

        /// <summary>
        /// VATwUdostepnPrz
        /// </summary>
        public int VatRateFlag { get; set; }

        /// <summary>
        /// NETTO
        /// </summary>
        public decimal NetAmountInCurrency { get; set; }

        /// <summary>
        /// VAT
        /// </summary>
        public decimal VatAmountPln { get; set; }

        /// <summary>
        /// VATW
        /// </summary>
        public decimal VatAmountInCurrency { get; set; }

        /// <summary>
        /// Vat Rec Type
        /// </summary>
        public int RecordType { get; set; }
    }
}
