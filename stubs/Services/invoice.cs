// Stand-in for the program's SOAP invoice service: an invoice (or correction) of a client's
// account as the service's data contract gives it.
namespace Meltalix.Business.ExternalApi
{
    using System;

    public class invoice
    {
        public string id { get; set; }
        /// <summary>
        /// NIP of the client (the seller) whose account holds the invoice.
        /// </summary>
        public string sellerNip { get; set; }
        public bool isCorrection { get; set; }
        public string number { get; set; }
        public DateTime issueDate { get; set; }
        public DateTime saleDate { get; set; }
        public string currency { get; set; }
        public decimal? currencyRate { get; set; }
        public string buyerName { get; set; }
        public string buyerNip { get; set; }
        /// <summary>
        /// "0" NIP, "10" PESEL, "20" foreign.
        /// </summary>
        public string buyerNipType { get; set; }
        public string buyerIsPerson { get; set; }
        public string buyerStreet { get; set; }
        public string buyerHouseNo { get; set; }
        public string buyerFlatNo { get; set; }
        public string buyerCity { get; set; }
        public string buyerPostCode { get; set; }
        public string buyerPost { get; set; }
        public string buyerCountry { get; set; }
        /// <summary>
        /// "0" not imported, "1" taken into the accounting program.
        /// </summary>
        public string status { get; set; } = "0";
        public byte[] pdf { get; set; }
        public invoiceItem[] items { get; set; } = new invoiceItem[0];
        public DateTime? paymentDue { get; set; }
        /// <summary>
        /// 0 transfer, 1 cash.
        /// </summary>
        public int? paymentMethod { get; set; }
        public string issuePlace { get; set; }
        /// <summary>
        /// The kind of the document, e.g. "Faktura VAT".
        /// </summary>
        public string type { get; set; }
        public string notes { get; set; }
        public bool paid { get; set; }
        public bool approved { get; set; }
    }
}
