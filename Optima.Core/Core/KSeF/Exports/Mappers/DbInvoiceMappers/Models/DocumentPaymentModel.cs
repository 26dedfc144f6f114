using System;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// One payment entry with its settlement state and bank details; every string defaults to empty
    /// rather than null.
    /// </summary>
    public class DocumentPaymentModel
    {
        /// <summary>
        /// Data Zapłaty
        /// </summary>
        public DateTime? PaymentDate { get; set; }

        /// <summary>
        /// Status Rozrachunków 1
        /// </summary>
        public int SettlementStatus { get; set; }

        /// <summary>
        /// Status Rozrachunków 2
        /// </summary>
        public int SettlementStatus2 { get; set; }

        /// <summary>
        /// Rzeczywisty Termin Realizacji
        /// </summary>
        public DateTime ActualRealizationDate { get; set; }

        /// <summary>
        /// Suma Rozliczona
        /// </summary>
        public decimal SettledAmount { get; set; }

        /// <summary>
        /// Termin Realizacji
        /// </summary>
        public DateTime PaymentDeadline { get; set; }

        /// <summary>
        /// Pozostalo
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// Waluta
        /// </summary>
        public string Currency { get; set; } = string.Empty;

        /// <summary>
        /// Dokument Type
        /// </summary>
        public int DocumentType { get; set; }

        /// <summary>
        /// ID Metody Platnosci
        /// </summary>
        public int PaymentFormId { get; set; }

        /// <summary>
        /// Rodzaj Rachunku
        /// </summary>
        public int BankAccountType { get; set; }

        /// <summary>
        /// Numer konta bankowego
        /// </summary>
        public string BankAccountNumber { get; set; } = string.Empty;

        /// <summary>
        /// Swift Code
        /// </summary>
        public string BankSwiftCode { get; set; } = string.Empty;

        /// <summary>
        /// Nazwa banku
        /// </summary>
        public string BankName { get; set; } = string.Empty;

        /// <summary>
        /// ID Firmy (Odbiorca)
        /// </summary>
        public int EntityId { get; set; }

        /// <summary>
        /// Entity Type (PracId or CntId)
        /// </summary>
        public int EntityType { get; set; }
    }
}
