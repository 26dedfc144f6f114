/*
 * Saves one batch of invoice metadata DTOs asynchronously, where the batch is passed as a sequence
 * and nothing is returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Token;
using Optima.Core.Trade;

namespace KSeFMetadataBatches;

internal interface IInvoiceMetadataBatchHandler
{
    Task SaveMetadataBatch(IEnumerable<KSeFInvoiceMetadataDto> metadata);
}
