/*
 * Holds the flat header data of one document for a KSeF export: identifiers, dates, amounts and
 * currency, then a payer block and a recipient block with name lines, address parts and tax ids,
 * then optional KSeF settings. The class has no behavior beyond its constructor. The constructor
 * sets most string properties to empty, so code reading them gets an empty string rather than
 * null. A second small class carries one JPK code id assigned to a document.
 */
using System;
using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// Nagłówek dokumentu.
    /// </summary>
    public class DocumentHeaderModel
    {
        public int TransactionId { get; set; }
        public int DocumentId { get; set; }
        public int DocumentType { get; set; }
        public int DocumentKind { get; set; }
        public int CorrectionType { get; set; }
        public string FullDocumentNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime OperationDate { get; set; }
        public DateTime PaymentDeadline { get; set; }
        public decimal TotalGrossAmountInCurrency { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>
        /// The exchange rate is kept as two separate decimals. Both start at zero until assigned.
        /// </summary>
        public decimal ExchangeRateNumerator { get; set; }
        public decimal ExchangeRateDenominator { get; set; }
        public ExportTransactionType ExportTransactionType { get; set; }
        /// <summary>
        /// Stored as a byte rather than a bool, so it holds a numeric flag value.
        /// </summary>
        public byte IsFinalCustomer { get; set; }
        public int PriceType { get; set; }

        // Podmiot płacący
        public short PayerEntityType { get; set; }
        /// <summary>
        /// The payer properties match the recipient properties one for one, except that only the
        /// recipient has a phone and an email.
        /// </summary>
        public int PayerEntityId { get; set; }
        public string PayerName1 { get; set; }
        public string PayerName2 { get; set; }
        public string PayerName3 { get; set; }
        public string PayerState { get; set; }
        public string PayerCounty { get; set; }
        public string PayerMunicipality { get; set; }
        public string PayerStreet { get; set; }
        public string PayerHouseNumber { get; set; }
        public string PayerApartmentNumber { get; set; }
        public string PayerCity { get; set; }
        public string PayerPostalCode { get; set; }
        public string PayerPostOffice { get; set; }
        /// <summary>
        /// The country code of the tax id is kept apart from the tax id itself, and both default to
        /// empty.
        /// </summary>
        public string PayerTaxIdCountryCode { get; set; }
        public string PayerTaxId { get; set; }

        // Podmiot odbierający
        public short RecipientEntityType { get; set; }
        public int RecipientEntityId { get; set; }
        public string RecipientName1 { get; set; }
        public string RecipientName2 { get; set; }
        public string RecipientName3 { get; set; }
        public string RecipientState { get; set; }
        public string RecipientCounty { get; set; }
        public string RecipientMunicipality { get; set; }
        public string RecipientStreet { get; set; }
        public string RecipientHouseNumber { get; set; }
        public string RecipientApartmentNumber { get; set; }
        public string RecipientCity { get; set; }
        public string RecipientPostalCode { get; set; }
        public string RecipientPostOffice { get; set; }
        public string RecipientTaxIdCountryCode { get; set; }
        public string RecipientTaxId { get; set; }
        public string RecipientPhone { get; set; }
        public string RecipientEmail { get; set; }

        public int PaymentFormId { get; set; }

        /// <summary>
        /// Unlike PaymentFormId, this is nullable, so it stays null until set and a missing value
        /// is distinct from zero.
        /// </summary>
        public int? KSeFPaymentFormId { get; set; }
        public int? RelatedDocumentId { get; set; }
        /// <summary>
        /// The nullable byte flags have three states: null when never set, or the stored number.
        /// </summary>
        public byte? IsMarginInvoice { get; set; }
        public byte? MarginInvoiceType { get; set; }
        public sbyte? SplitPaymentMethod { get; set; }
        /// <summary>
        /// Description, CorrectionReason, ContractorGLN, ContractorEORI, RecipientGLN,
        /// RecipientInternalId and KSeFAdditionalValues are not set by the constructor, so unlike
        /// the other strings they start as null.
        /// </summary>
        public string Description { get; set; }
        public string CorrectionReason { get; set; }
        public string ContractorGLN { get; set; }
        public string ContractorEORI { get; set; }
        /// <summary>
        /// Start and end are nullable independently, and nothing here requires the start to be
        /// before the end.
        /// </summary>
        public DateTime? KSeFInvoicePeriodStart { get; set; }
        public DateTime? KSeFInvoicePeriodEnd { get; set; }

        public string RecipientGLN { get; set; }
        public string RecipientInternalId { get; set; }

        /// <summary>
        /// Held as one raw string, and this class does nothing to parse it.
        /// </summary>
        public string KSeFAdditionalValues { get; set; }

        /// <summary>
        /// Sets 32 string properties to empty. Value-type properties keep their defaults: DateTime
        /// fields are DateTime.MinValue, decimals and ints are zero, and ExportTransactionType is
        /// its zero value.
        /// </summary>
        public DocumentHeaderModel()
        {
            FullDocumentNumber = string.Empty;
            CurrencyCode = string.Empty;
            PayerName1 = string.Empty;
            PayerName2 = string.Empty;
            PayerName3 = string.Empty;
            PayerState = string.Empty;
            PayerCounty = string.Empty;
            PayerMunicipality = string.Empty;
            PayerStreet = string.Empty;
            PayerHouseNumber = string.Empty;
            PayerApartmentNumber = string.Empty;
            PayerCity = string.Empty;
            PayerPostalCode = string.Empty;
            PayerPostOffice = string.Empty;
            PayerTaxIdCountryCode = string.Empty;
            PayerTaxId = string.Empty;
            RecipientName1 = string.Empty;
            RecipientName2 = string.Empty;
            RecipientName3 = string.Empty;
            RecipientState = string.Empty;
            RecipientCounty = string.Empty;
            RecipientMunicipality = string.Empty;
            RecipientStreet = string.Empty;
            RecipientHouseNumber = string.Empty;
            RecipientApartmentNumber = string.Empty;
            RecipientCity = string.Empty;
            RecipientPostalCode = string.Empty;
            RecipientPostOffice = string.Empty;
            RecipientTaxIdCountryCode = string.Empty;
            RecipientTaxId = string.Empty;
            RecipientPhone = string.Empty;
            RecipientEmail = string.Empty;
        }
    }

    /// <summary>
    /// Kody JPK przypisane do dokumentu.
    /// </summary>
    public sealed class DocumentJpkCodeModel
    {
        /// <summary>
        /// Each instance holds exactly one code id.
        /// </summary>
        public int CodeId { get; set; }
    }
}
