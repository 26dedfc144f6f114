/*
 * Sends each KSeF invoice envelope to the mapper for its schema version, chosen by the runtime
 * type of its Entity. The company NIP, read once at construction, is passed to a new mapper on
 * every call.
 */
using System;
using KSeFConnector;
using KSeFConnector.Entity;
using Fa2Mappers;
using Fa3Mappers;
using KSeFConnection;
using KSeFInvoiceMapping;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Imports.Dto;

namespace InvoiceMapping;

internal class InvoiceMapperRouter : IInvoiceEnvelopeMapper
{
    /// <summary>
    /// Stays null when the FirmaNIP setting is absent, and is passed on to the mappers as is.
    /// </summary>
    private readonly string _nip;
    public InvoiceMapperRouter(IOptimaConfiguration config)
    {
        // Dashes and spaces are stripped so the company NIP is digits only, e.g. "123-456-78-90"
        // becomes "1234567890". A missing setting leaves it null.
        _nip = config.GetValueOrDefault<string>("FirmaNIP")?.Replace("-","").Replace(" ","");
    }
    
    public KSeFInvoiceDto Map(KSeFClientHolder client, InvoiceEnvelope dto, string buyerTaxIdentity)
    {
        // A null envelope and an envelope with a null Entity both throw ArgumentNullException.
        if(dto?.Entity is null)
            throw new ArgumentNullException(nameof(dto));
        
        // The FA2 and FA3 Faktura types select the matching mapper. Any other entity type throws
        // NotSupportedException, whose message includes the full type name.
        return dto.Entity switch
        {
            KSeFConnector.Entity.Faktura.FA2.Faktura => new Fa2InvoiceMapper(_nip).Create(client, dto, buyerTaxIdentity),
            KSeFConnector.Entity.Faktura.FA3.Faktura => new Fa3InvoiceMapper(_nip).Create(client, dto, buyerTaxIdentity),
            _=> throw new NotSupportedException("Unsupported invoice entity type: " + dto.Entity.GetType().FullName)
        };
    }
}
