/*
 * Synchronously maps an invoice envelope and its KSeF number into an invoice DTO, with the client
 * holder passed in alongside them.
 */
using System.Xml.Serialization;
using CDNHeal;
using KSeFConnector.Entity;
using Microsoft.Extensions.Logging;
using Optima.Core.Common;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using SmartFormat;

namespace KSeFInvoiceMapping;

internal interface IInvoiceEnvelopeMapper
{
    KSeFInvoiceDto Map(KSeFConnection.KSeFClientHolder client, InvoiceEnvelope envelope, string ksefNumber);
}
