/*
 * Fetches a single invoice from KSeF by its KSeF number, maps it into an envelope, enriches
 * contractor and payment data, renders HTML from its XML and saves it, returning the stored record
 * id. The KSeF client is obtained once, lazily, and every later call shares it. Metadata downloads
 * are handed straight to the metadata service. The two search methods first resolve a KSeF number
 * through that service, then run the same fetch-and-store path.
 */
using KSeFClientProvider;
using KSeFConnection;
using KSeFInvoiceMapping;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Imports.Service;
using Optima.Core.KSeF.Imports.Utilities;
using System;
using System.Threading.Tasks;

namespace KSeFImports
{
    internal class KSeFInvoiceImporter : IKSeFImportService
    {
        /// <summary>
        /// Holds the task rather than the client, so GetClient runs only on first access and all
        /// later callers await that same task and its outcome.
        /// </summary>
        private readonly Lazy<Task<KSeFClientHolder>> _dataSource;

        private readonly IKSeFMetadataService _metadataService;

        private readonly IInvoiceEnvelopeMapper _invoiceMapper;

        private readonly IInvoiceRepository _invoiceRepository;

        private readonly IContractorDataEnricher _contractorDataEnricher;

        private readonly IPaymentMethodEnricher _paymentMethodEnricher;

        public KSeFInvoiceImporter
          (
            IClientProvider clientProvider,
            IKSeFMetadataService metadataService,
            IInvoiceEnvelopeMapper invoiceMapper,
            IInvoiceRepository invoiceRepository,
            IContractorDataEnricher contractorDataEnricher,
            IPaymentMethodEnricher paymentMethodEnricher
          )
        {
            _dataSource =
                new Lazy<Task<KSeFClientHolder>> 
                (
                    async () => 
                    {
                        return await clientProvider.GetClient(); 
                    }
                );
            _metadataService = metadataService;
            _invoiceMapper = invoiceMapper;
            _invoiceRepository = invoiceRepository;
            _contractorDataEnricher = contractorDataEnricher;
            _paymentMethodEnricher = paymentMethodEnricher;
        }

        public async Task<int?> GetInvoiceId(string ksefNumber)
        {
            // The first call here triggers the client lookup; every later call awaits the already
            // created task.
            var dataSource = await _dataSource.Value;

            var result = await dataSource.Client().GetInvoiceAsync(ksefNumber, null, null);

            // Stops before mapping when the fetch failed, so nothing is enriched or stored for
            // that number.
            result.ThrowIfFailed();

            var invoice = _invoiceMapper.Map(dataSource, result.Value, ksefNumber);

            // The enrichers run in sequence and each receives the previous result, so payment
            // enrichment sees the contractor-enriched invoice.
            invoice =
                await _contractorDataEnricher.EnrichAsync(invoice);

            invoice =
                await _paymentMethodEnricher.EnrichAsync(invoice);

            // The HTML is built after enrichment and before saving, so the stored record carries
            // both XML and HTML. This uses the static KSeFConnector client, not the lazily
            // obtained holder.
            invoice.Html =
                KSeFConnector.Client.TransformInvoiceXMLToHTML(invoice.Xml);

            // Saves a new record or updates an existing one; the id is nullable and is returned
            // unchanged.
            var recordId =
                await _invoiceRepository.AddOrUpdateAsync(invoice);


            return recordId;
        }

        public async Task GetPurchaseInvoicesMetadata
            (
                DateTime from,
                DateTime to
            )
        {
            // Only awaits the service and returns nothing; any results stay with the metadata
            // service.
            await _metadataService
                .GetPurchaseInvoicesMetadata(from, to);
        }

        public async Task GetSalesInvoicesMetadata
            (
                DateTime from,
                DateTime to
            )
        {
            await _metadataService
                .GetSalesInvoicesMetadata(from, to);
        }

        public async Task<int?> SearchPurchaseInvoices
            (
                string nip,
                string invoiceNumber,
                string ksefNumber,
                DateTime from,
                DateTime to
            )
        {
            // The search criteria are resolved to one KSeF number, which then goes through the
            // full import.
            var enrichedKsefNumber =
                await _metadataService
                    .SearchPurchaseInvoicesMetadata
                    (
                        nip,
                        invoiceNumber,
                        ksefNumber,
                        from,
                        to
                    );

            return await GetInvoiceId(enrichedKsefNumber);
        }

        public async Task<int?> SearchSalesInvoices
            (
                string nip,
                string invoiceNumber,
                string ksefNumber,
                DateTime from,
                DateTime to
            )
        {
            var enrichedKsefNumber =
                await _metadataService
                    .SearchSalesInvoicesMetadata
                    (
                        nip,
                        invoiceNumber,
                        ksefNumber,
                        from,
                        to
                    );

            return await GetInvoiceId(enrichedKsefNumber);
        }
    }
}
