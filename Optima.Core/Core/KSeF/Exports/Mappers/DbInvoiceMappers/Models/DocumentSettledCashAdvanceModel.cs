using System;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// Model danych rozliczonych zaliczek na zakupy.
    /// </summary>
    public sealed class DocumentSettledCashAdvanceModel
    {
        /// <summary>
        /// Identyfikator transakcji (SPC_TRNID).
        /// </summary>
        public int TransactionId { get; set; }

        /// <summary>
        /// Data dokumentu z zakupu (TRN_DATADOK).
        /// </summary>
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Kwota rozliczona z zaliczki (SPP_NETTO).
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Licznik kursu waluty (TRN_DENOM).
        /// </summary>
        public decimal ExchangeRateNumerator { get; set; }

        /// <summary>
        /// Mianownik kursu waluty (TRN_ELEMENT).
        /// </summary>
        public decimal ExchangeRateDenominator { get; set; }
    }
}
