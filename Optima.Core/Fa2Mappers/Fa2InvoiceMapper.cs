/*
 * Maps an invoice envelope whose entity is an FA (2) Faktura into a KSeFInvoiceDto for import.
 * Create first checks the entity type. It then compares the Podmiot1 NIP with the inherited taxId
 * to decide whether the invoice was issued by us, and fills the header, date, payment and currency
 * fields. Next it copies the name, tax id and contact data of the other party: Podmiot2 when we
 * issued the invoice, Podmiot1 otherwise. The address and server values come from the base helpers
 * MapAddress and MapConnectionMode.
 */
using InvoiceMapperBases;
using KSeFConnection;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Faktura.FA2;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Imports.Utilities;
using System;
using System.Linq;

namespace Fa2Mappers
{
    /// <summary>
    /// Parser for invoices in KSeF FA version 2
    /// </summary>
    internal class Fa2InvoiceMapper : InvoiceMapperBase
    {
        public Fa2InvoiceMapper(string systemCode) : base(systemCode)
        { }

        /// <summary>
        /// Throws ArgumentException when the envelope is null or its entity is not the FA (2)
        /// Faktura type.
        /// </summary>
        public override KSeFInvoiceDto Create(KSeFClientHolder importer, InvoiceEnvelope invoice, string ksefNumber)
        {
            if ((invoice?.Entity is not Faktura entity))
            {
                throw new ArgumentException($"Expected {typeof(Faktura).Name}, but got {invoice?.Entity.GetType().Name}",
                    "dto");
            }

            // A match against taxId gives RejestrTyp 2 and selects Podmiot2 as the counterparty.
            // Any other NIP gives RejestrTyp 1 and selects Podmiot1.
            var isIssuedByUs = entity.Podmiot1.DaneIdentyfikacyjne.NIP == taxId;

            // The payment date falls back to the issue date when Platnosc is missing or Normalize
            // returns null. The delivery date falls back to the issue date in the same way.
            // SchemaVersion and SystemCode are fixed for this format.
            var dto = new KSeFInvoiceDto
            {
                SchemaVersion = "2-0E",
                SystemCode = "FA (2)",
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
            // The due date takes the first entry of TerminyPlatnosci, then the already resolved
            // DataZaplaty, then the issue date. For example, with no terms and no PlDataZaplaty,
            // both DataZaplaty and the due date end at DataWystawienia.
            dto.TerminPlatnosci = DateValidator.Normalize(entity.Fa.Platnosc?.TerminyPlatnosci?.FirstOrDefault()
                ?.TerminPlatnosci) ?? DateValidator.Normalize(dto.DataZaplaty) ?? dto.DataWystawienia;
            dto.TerminPlatnosciE = dto.TerminPlatnosci;

            if (isIssuedByUs)
            {
                dto.PelnaNazwa = entity.Podmiot2?.DaneIdentyfikacyjne?.Nazwa ?? String.Empty;
                dto.NIP = entity.Podmiot2?.DaneIdentyfikacyjne?.NIP ?? String.Empty;
                // NIPKraj prefers the normalized EU VAT number, then the EU code, then the
                // normalized other id, then the country code. It stays null if all four are
                // missing, unlike the name and NIP, which default to an empty string.
                dto.NIPKraj = StringNormalizer.Normalize(entity.Podmiot2?.DaneIdentyfikacyjne?.NrVatUE) ??
                              entity.Podmiot2?.DaneIdentyfikacyjne?.KodUE?.ToString() ??
                              StringNormalizer.Normalize(entity.Podmiot2?.DaneIdentyfikacyjne?.NrID) ??
                              entity.Podmiot2?.DaneIdentyfikacyjne?.KodKraju?.ToString();
                // The dto returned by MapAddress replaces the local one, so the later assignments
                // land on that returned object.
                dto = MapAddress(dto, entity.Podmiot2?.Adres);
                // A direct Email or Telefon value wins over the first DaneKontaktowe entry.
                dto.Email = entity.Podmiot2?.Email ?? entity.Podmiot2?.DaneKontaktowe?.FirstOrDefault()?.Email;
                dto.Telefon = entity.Podmiot2?.Telefon?.FirstOrDefault() ??
                              entity.Podmiot2?.DaneKontaktowe?.FirstOrDefault()?.Telefon;
            }
            else
            {
                dto.PelnaNazwa = entity.Podmiot1?.DaneIdentyfikacyjne?.Nazwa ?? String.Empty;
                dto.NIP = entity.Podmiot1?.DaneIdentyfikacyjne?.NIP ?? String.Empty;
                // For an issuer other than us, NIPKraj is the NIP prefix when present, otherwise
                // the normalized NIP itself.
                dto.NIPKraj = entity.Podmiot1?.PodatnikPrefiksNIP?.ToString() ??
                              StringNormalizer.Normalize(entity.Podmiot1?.DaneIdentyfikacyjne?.NIP);
                dto = MapAddress(dto, entity.Podmiot1?.Adres);
                dto.Email = entity.Podmiot1?.Email ?? entity.Podmiot1?.DaneKontaktowe?.FirstOrDefault()?.Email;
                dto.Telefon = entity.Podmiot1?.Telefon?.FirstOrDefault() ??
                              entity.Podmiot1?.DaneKontaktowe?.FirstOrDefault()?.Telefon;
            }

            // Server is set last, from the connection mode in the importer's configuration.
            dto.Server = MapConnectionMode(importer.Configuration().ConnectionMode);

            return dto;
        }
    }

}
