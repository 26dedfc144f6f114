/*
 * Unset strings here are null, and an unset IssueDate equals DateTime.MinValue.
 */
using System;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentCorrectionInfoModel
    {
        public string FullDocumentNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public string KSeFNumber { get; set; }
    }
}
