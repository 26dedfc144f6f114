/*
 * Maps an FA (3) Faktura entity into a KSeFInvoiceDto, following the same steps as the FA (2)
 * mapper. Create validates the entity type and compares the Podmiot1 NIP with the inherited taxId
 * to pick register type 2 or 1 and the counterparty. It then fills the invoice dates, payment and
 * currency fields, with fallbacks to the issue date. Finally it adds the counterparty's identity,
 * address and contact data, plus the server derived from the importer configuration.
 */
using InvoiceMapperBases;
using KSeFConnection;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Faktura.FA3;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Imports.Utilities;
using System;
using System.Linq;

namespace Fa3Mappers;

/// <summary>
/// Parser for invoices in KSeF FA version 3
/// </summary>
internal class Fa3InvoiceMapper : InvoiceMapperBase
{
    public Fa3InvoiceMapper(string systemCode) : base(systemCode)
    { }

    public override KSeFInvoiceDto Create(KSeFClientHolder importer, InvoiceEnvelope invoice, string ksefNumber)
    {
        // Only an FA (3) Faktura passes the type pattern. A null envelope or any other entity type
        // ends in ArgumentException naming both types.
        if ((invoice?.Entity is not Faktura entity))
        {
            throw new ArgumentException($"Expected {typeof(Faktura).Name}, but got {invoice?.Entity.GetType().Name}",
                "dto");
        }

        var isIssuedByUs = entity.Podmiot1.DaneIdentyfikacyjne.NIP == taxId;

        // Apart from SchemaVersion "1-0E" and SystemCode "FA (3)", the fields are filled as in the
        // FA (2) mapper. Json holds the serialized entity, while Xml and Html are taken from the
        // envelope.
        var dto = new KSeFInvoiceDto
        {
            SchemaVersion = "1-0E",
            SystemCode = "FA (3)",
            NumerKSeF = ksefNumber,
            RejestrTyp = isIssuedByUs ? 2 : 1,
            Json = JsonHelper.Serialize(entity),
            Xml = invoice.Xml,
            Html = invoice.Html,
            DataPozyskania = entity.Naglowek.DataWytworzeniaFa,
            DataWystawienia = entity.Fa.DataWystawienia,
            NumerDokumentu = entity.Fa.NumerFaktury,
            FormaPlatnosci = entity.Fa.Platnosc?.FormaPlatnosci?.ToString(),
            FormaPlatnosciId = (int?)entity.Fa.Platnosc?.FormaPlatnosci,
            DataZaplaty = DateValidator.Normalize(entity.Fa.Platnosc?.PlDataZaplaty) ?? entity.Fa.DataWystawienia,
            KodWaluty = entity.Fa.KodWaluty.ToString(),
            Waluta = entity.Fa.KodWaluty.ToString(),
            DataDostawy = entity.Fa.DataDostawy ?? entity.Fa.DataWystawienia,
        };
        // Example: the terms list is empty and PlDataZaplaty is present and kept by Normalize, so
        // the due date equals that payment date and TerminPlatnosciE copies it.
        dto.TerminPlatnosci = DateValidator.Normalize(entity.Fa.Platnosc?.TerminyPlatnosci?.FirstOrDefault()
            ?.TerminPlatnosci) ?? DateValidator.Normalize(dto.DataZaplaty) ?? dto.DataWystawienia;
        dto.TerminPlatnosciE = dto.TerminPlatnosci;

        if (isIssuedByUs)
        {
            // When we issued the invoice, Podmiot2 describes the counterparty. A missing name or
            // NIP becomes an empty string rather than null.
            dto.PelnaNazwa = entity.Podmiot2?.DaneIdentyfikacyjne?.Nazwa ?? String.Empty;
            dto.NIP = entity.Podmiot2?.DaneIdentyfikacyjne?.NIP ?? String.Empty;
            dto.NIPKraj = StringNormalizer.Normalize(entity.Podmiot2?.DaneIdentyfikacyjne?.NrVatUE) ??
                          entity.Podmiot2?.DaneIdentyfikacyjne?.KodUE?.ToString() ??
                          StringNormalizer.Normalize(entity.Podmiot2?.DaneIdentyfikacyjne?.NrID) ??
                          entity.Podmiot2?.DaneIdentyfikacyjne?.KodKraju?.ToString();
            dto = MapAddress(dto, entity.Podmiot2?.Adres);
            dto.Email = entity.Podmiot2?.Email ?? entity.Podmiot2?.DaneKontaktowe?.FirstOrDefault()?.Email;
            dto.Telefon = entity.Podmiot2?.Telefon?.FirstOrDefault() ??
                          entity.Podmiot2?.DaneKontaktowe?.FirstOrDefault()?.Telefon;
        }
        else
        {
            // When the issuer is someone else, Podmiot1's own data describe the counterparty.
            dto.PelnaNazwa = entity.Podmiot1?.DaneIdentyfikacyjne?.Nazwa ?? String.Empty;
            dto.NIP = entity.Podmiot1?.DaneIdentyfikacyjne?.NIP ?? String.Empty;
            dto.NIPKraj = entity.Podmiot1?.PodatnikPrefiksNIP?.ToString() ??
                          StringNormalizer.Normalize(entity.Podmiot1?.DaneIdentyfikacyjne?.NIP);
            dto = MapAddress(dto, entity.Podmiot1?.Adres);
            dto.Email = entity.Podmiot1?.Email ?? entity.Podmiot1?.DaneKontaktowe?.FirstOrDefault()?.Email;
            dto.Telefon = entity.Podmiot1?.Telefon?.FirstOrDefault() ??
                          entity.Podmiot1?.DaneKontaktowe?.FirstOrDefault()?.Telefon;
        }

        // importer must be non-null here, because Configuration() is called on it without a null
        // check.
        dto.Server = MapConnectionMode(importer.Configuration().ConnectionMode);

        return dto;
    }
}
