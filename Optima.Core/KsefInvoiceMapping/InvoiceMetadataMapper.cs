/*
 * Turns KSeF invoice summaries into metadata records for import. The company NIP, read once from
 * configuration, is compared with each seller NIP to pick which party becomes the contractor and
 * which register type is set. The connection mode of the sync client gives the server id. Missing
 * or invalid dates are filled from each other or the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Imports.Utilities;
using KSeFInvoiceSummaries;
using KSeFConnection;
using KSeFConnector.ApiKsef.Models.Invoices;
using KSeFConnector.Entity.Enums;

namespace KsefInvoiceMapping
{
    internal class InvoiceMetadataMapper: IInvoiceSummaryMapper
    {
        private readonly string companyNip;

        public InvoiceMetadataMapper(IOptimaConfiguration credentialsProvider)
        {
            // Dashes and spaces are stripped so a configured 123-456-78-90 equals a plain
            // 1234567890 seller NIP; a null setting stays null through the ?. chain.
            companyNip = credentialsProvider.GetValueOrDefault<string>("FirmaNIP")
                ?.Replace("-", "")
                .Replace(" ", "");
        }

        public IEnumerable<KSeFInvoiceMetadataDto> Map(KSeFClientHolder syncMode, IEnumerable<InvoiceSummary> invoices)
        {
            // ToList maps every summary at once, so an exception from any one of them fails the
            // whole call rather than a later enumeration.
            return invoices.Select(summary => MapInvoice(syncMode, summary)).ToList();
        }

        private KSeFInvoiceMetadataDto MapInvoice(KSeFClientHolder syncMode, InvoiceSummary summary)
        {
            // An exact string match on the seller side only; when it holds, the buyer becomes the
            // contractor and RejestrTyp is 2, otherwise the seller is the contractor and
            // RejestrTyp is 1.
            var isCostInvoice = summary.Seller.Nip == companyNip;

            // Kontrahent (NIP, nazwa) - w zależności czy faktura kosztowa czy przychodowa
            var contractorNip = isCostInvoice ? summary.Buyer.Identifier.Value : summary.Seller.Nip;
            // The name may be null and is replaced by an empty string below; the NIP is passed on
            // as it is.
            var contractorName = isCostInvoice ? summary.Buyer.Name : summary.Seller.Name;

            // Address and GLN fields start as empty strings, not null.
            var dto = new KSeFInvoiceMetadataDto
            {
                SystemCode = summary.FormCode.SystemCode,
                SchemaVersion = summary.FormCode.SchemaVersion,
                KodKraju = string.Empty,
                Wojewodztwo = string.Empty,
                Powiat = string.Empty,
                Gmina = string.Empty,
                Ulica = string.Empty,
                NrDomu = string.Empty,
                NrLokalu = string.Empty,
                Miejscowosc = string.Empty,
                KodPocztowy = string.Empty,
                Poczta = string.Empty,
                GLN = string.Empty,

                RejestrTyp = isCostInvoice ? 2 : 1,

                DataPozyskania = summary.AcquisitionDate.LocalDateTime,
                DataWystawienia = summary.InvoicingDate.LocalDateTime,
                NumerDokumentu = summary.InvoiceNumber,
                NumerKSeF = summary.KsefNumber,
                NIP = contractorNip,
                NIPKraj = StringNormalizer.ExtractCountryCode(contractorNip),
                PelnaNazwa = contractorName ?? string.Empty,
                Netto = summary.NetAmount,
                VAT = summary.VatAmount,
                Brutto = summary.GrossAmount,
                Waluta = summary.Currency,
                Ewidencja = 0,

                Server = GetServerId(syncMode.Configuration().ConnectionMode),
            };

            // Walidacja dat - jeśli data pozyskania lub wystawienia jest pusta lub niepoprawna, ustaw wartość domyślną (obecna data)
            if (!DateValidator.IsValid(dto.DataPozyskania))
                dto.DataPozyskania = DateValidator.IsValid(dto.DataWystawienia) ? dto.DataWystawienia : DateTime.Now;

            // Runs after DataPozyskania is fixed, so when both dates are invalid DataWystawienia
            // copies that same DateTime.Now value, provided DateValidator accepts it.
            if (!DateValidator.IsValid(dto.DataWystawienia))
                dto.DataWystawienia = DateValidator.IsValid(dto.DataPozyskania) ? dto.DataPozyskania : DateTime.Now;

            return dto;
        }

        /// <summary>
        /// Maps the connection mode to the server id stored on the record: Test gives 1, Demo gives
        /// 0 and Production gives 2.
        /// </summary>
        private static int GetServerId(ConnectionMode connectionMode)
        {
            switch (connectionMode)
            {
                case ConnectionMode.Test: return 1;
                case ConnectionMode.Demo: return 0;
                case ConnectionMode.Production: return 2;
                default:
                    // Any other value, such as an integer cast to ConnectionMode, throws and
                    // aborts the whole Map batch.
                    throw new ArgumentOutOfRangeException("connectionMode", "Incorrect KSeF connection mode");
            }
        }
    }
}
