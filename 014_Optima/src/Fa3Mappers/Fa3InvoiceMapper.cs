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

    /// <summary>
    /// Same mapping as for version 2, but it expects the version 3 Faktura entity and sets
    /// different schema and system codes.
    /// </summary>
    public override KSeFInvoiceDto Parse(KSeFClientHolder importer, InvoiceEnvelope invoice, string ksefNumber)
    {
        // Anything other than a version 3 Faktura, including a null envelope, is rejected before
        // mapping.
        if ((invoice?.Entity is not Faktura entity))
        {
            throw new ArgumentException($"Expected {typeof(Faktura).Name}, but got {invoice?.Entity.GetType().Name}",
                "dto");
        }

        // An invoice whose seller tax number equals ours becomes a sales record, which sets
        // register type 2; any other invoice sets type 1.
        var isIssuedByUs = entity.Podatnik.DaneIdentyfikacyjne.NIP == taxId;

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
        // Due date uses the first payment term, then the payment date, then the issue date.
        dto.TerminPlatnosci = DateValidator.Normalize(entity.Fa.Platnosc?.TerminyPlatnosci?.FirstOrDefault()
            ?.TerminPlatnosci) ?? DateValidator.Normalize(dto.DataZaplaty) ?? dto.DataWystawienia;
        dto.TerminPlatnosciE = dto.TerminPlatnosci;

        // The counterparty is taken from the buyer on our own invoices and from the seller
        // otherwise.
        if (isIssuedByUs)
        {
            dto.PelnaNazwa = entity.Nabywca?.DaneIdentyfikacyjne?.PelnaNazwa ?? String.Empty;
            dto.NIP = entity.Nabywca?.DaneIdentyfikacyjne?.NIP ?? String.Empty;
            // First non-null wins: EU VAT number, EU code, foreign ID, then country code.
            dto.NIPKraj = StringNormalizer.Normalize(entity.Nabywca?.DaneIdentyfikacyjne?.NrVatUE) ??
                          entity.Nabywca?.DaneIdentyfikacyjne?.KodUE?.ToString() ??
                          StringNormalizer.Normalize(entity.Nabywca?.DaneIdentyfikacyjne?.NrID) ??
                          entity.Nabywca?.DaneIdentyfikacyjne?.KodKraju?.ToString();
            dto = MapAddress(dto, entity.Nabywca?.Adres);
            dto.Email = entity.Nabywca?.Email ?? entity.Nabywca?.DaneKontaktowe?.FirstOrDefault()?.Email;
            dto.Telefon = entity.Nabywca?.Telefon?.FirstOrDefault() ??
                          entity.Nabywca?.DaneKontaktowe?.FirstOrDefault()?.Telefon;
        }
        else
        {
            dto.PelnaNazwa = entity.Podatnik?.DaneIdentyfikacyjne?.PelnaNazwa ?? String.Empty;
            dto.NIP = entity.Podatnik?.DaneIdentyfikacyjne?.NIP ?? String.Empty;
            // The seller's tax number prefix is preferred over the tax number.
            dto.NIPKraj = entity.Podatnik?.PodatnikPrefiksNIP?.ToString() ??
                          StringNormalizer.Normalize(entity.Podatnik?.DaneIdentyfikacyjne?.NIP);
            // MapAddress returns the record that is used from here on.
            dto = MapAddress(dto, entity.Podatnik?.Adres);
            dto.Email = entity.Podatnik?.Email ?? entity.Podatnik?.DaneKontaktowe?.FirstOrDefault()?.Email;
            dto.Telefon = entity.Podatnik?.Telefon?.FirstOrDefault() ??
                          entity.Podatnik?.DaneKontaktowe?.FirstOrDefault()?.Telefon;
        }

        dto.Server = MapConnectionMode(importer.Configuration().ConnectionMode);

        return dto;
    }
}
