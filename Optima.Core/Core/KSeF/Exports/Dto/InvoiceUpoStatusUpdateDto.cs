/*
 * Mutable record of one invoice's KSeF number, status, reference numbers, issue and admission
 * dates, verification link and connection mode.
 */
using KSeFConnector.Entity.Enums;
using System;

namespace Optima.Core.KSeF.Exports.Dto
{
    public class InvoiceUpoStatusUpdateDto
    {
        public int InvoiceId { get; set; }
        public string KsefNumber { get; set; }
        public string KsefStatus { get; set; }
        public string InvoiceRefNumber { get; set; }
        public string InvoiceSessionRefNumber { get; set; }
        public DateTime InvoiceIssueDate { get; set; }
        public DateTime InvoiceAdmissionDate { get; set; }
        public string VerificationLink { get; set; }
        public ConnectionMode ConnectionMode { get; set; }

        /// <summary>
        /// String properties start empty rather than null so they can be stored or compared without
        /// null checks; the dates stay DateTime.MinValue and ConnectionMode its zero value until
        /// set.
        /// </summary>
        public InvoiceUpoStatusUpdateDto()
        {
            KsefNumber = string.Empty;
            KsefStatus = string.Empty;
            InvoiceRefNumber = string.Empty;
            InvoiceSessionRefNumber = string.Empty;
            VerificationLink = string.Empty;
        }
    }
}
