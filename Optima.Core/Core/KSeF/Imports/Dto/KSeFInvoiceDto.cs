/*
 * Carries one KSeF invoice through import: the metadata it inherits plus the document as JSON, XML
 * and HTML, payment form, currency, payment and delivery dates, and the contractor's address and
 * contact data.
 */
using System;

namespace Optima.Core.KSeF.Imports.Dto
{
    public class KSeFInvoiceDto : KSeFInvoiceMetadataDto
    {
        public string Json { get; set; }
        public string Xml { get; set; }
        public string Html { get; set; }
        public string FormaPlatnosci { get; set; }
        /// <summary>
        /// PaymentMethodEnricher looks this id up first and falls back to the FormaPlatnosci name
        /// only when it finds nothing.
        /// </summary>
        public int? FormaPlatnosciId { get; set; }
        public string KodWaluty { get; set; }
        public DateTime? DataZaplaty { get; set; }
        public DateTime? DataDostawy { get; set; }
        public int? PaymentFormCode { get; set; }
        /// <summary>
        /// The payment form the repository stores as DKF_FplId: the one PaymentMethodEnricher found.
        /// </summary>
        public int? FplId => PaymentFormId;
        public DateTime? TerminPlatnosci { get; set; }

        public string Adres { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
    }
}
