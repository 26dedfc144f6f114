/*
 * Maps a sequence of invoice summaries into a sequence of metadata DTOs, with the client holder
 * passed in alongside them.
 */
using System.Collections.Generic;
using KSeFConnector.ApiKsef.Models.Invoices;
using Microsoft.Extensions.Logging;
using Optima.Core.KSeF.Imports.Dto;

namespace KSeFInvoiceSummaries;

internal interface IInvoiceSummaryMapper
{
    IEnumerable<KSeFInvoiceMetadataDto> Map(KSeFConnection.KSeFClientHolder client, IEnumerable<InvoiceSummary> summaries);
}
