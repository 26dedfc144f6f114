/*
 * Fetches invoice metadata from a KSeF client for a date range, either as purchases (Subject2) or
 * as sales (Subject1), and stores what it finds. The client holder is requested once, lazily, and
 * every later call shares it. Bulk queries walk pages of 250 in ascending order until the service
 * reports no more pages. Searches read only the first page and require exactly one match. Every
 * page or match is passed to the mapper, then enriched per invoice, then handed to the batch
 * handler to be saved.
 */
using KSeFClientProvider;
using KSeFConnection;
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Common;
using KSeFConnector.ApiKsef.Models.Invoices;
using KSeFConnector.Common;
using KSeFInvoiceSummaries;
using KSeFMetadataBatches;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Dto;
using Optima.Core.KSeF.Imports.Exceptions;
using Optima.Core.KSeF.Imports.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace KSeFMetadata
{
    internal class KSeFMetadataService : IKSeFMetadataService
    {
        /// <summary>
        /// Lazy caches the task returned by GetClient, so the client is requested on first use
        /// only. Every caller awaits the same task and gets the same holder, or the same exception
        /// if it faulted.
        /// </summary>
        private readonly Lazy<Task<KSeFClientHolder>> contextTask;
        private readonly IInvoiceSummaryMapper invoiceComparison;
        private readonly IInvoiceMetadataBatchHandler contractorService;
        private readonly IContractorDataEnricher enricher;

        public KSeFMetadataService(IClientProvider contextFactory, IInvoiceSummaryMapper invoiceComparison, IInvoiceMetadataBatchHandler contractorService, IContractorDataEnricher enricher)
        {
            this.contextTask = new Lazy<Task<KSeFClientHolder>>(async () => await contextFactory.GetClient());
            this.invoiceComparison = invoiceComparison;
            this.contractorService = contractorService;
            this.enricher = enricher;
        }

        public async Task GetPurchaseInvoicesMetadata(DateTime from, DateTime to)
        {
            var request = new QueryInvoiceRequest
            {
                DateRange = new DateRange
                {
                    DateType = DateType.Invoicing,
                    From = from,
                    To = to
                },
                SubjectType = SubjectType.Subject2
            };

            await this.ProcessQueryPagesAsync(request);
        }

        public async Task GetSalesInvoicesMetadata(DateTime from, DateTime to)
        {
            var request = new QueryInvoiceRequest
            {
                DateRange = new DateRange
                {
                    DateType = DateType.Invoicing,
                    From = from,
                    To = to
                },
                SubjectType = SubjectType.Subject1
            };

            await this.ProcessQueryPagesAsync(request);
        }

        /// <summary>
        /// Blank arguments are turned into null rather than sent as empty strings. For purchases
        /// the NIP filters on the seller.
        /// </summary>
        public async Task<string> SearchPurchaseInvoicesMetadata(string? nip, string? invoiceNumber, string? ksefNumber, DateTime from, DateTime to)
        {
            var request = new QueryInvoiceRequest
            {
                DateRange = new DateRange
                {
                    DateType = DateType.Invoicing,
                    From = from,
                    To = to
                },
                SubjectType = SubjectType.Subject2,
                InvoiceNumber = string.IsNullOrEmpty(invoiceNumber) ? null : invoiceNumber,
                KsefNumber = string.IsNullOrEmpty(ksefNumber) ? null : ksefNumber,
                SellerNip = string.IsNullOrEmpty(nip) ? null : nip
            };

            return await this.GetSingleConnectKSeFInvoiceNumber(request);
        }

        /// <summary>
        /// For sales the NIP becomes a buyer identifier of type Nip, not a seller filter.
        /// </summary>
        public async Task<string> SearchSalesInvoicesMetadata(string? nip, string? invoiceNumber, string? ksefNumber, DateTime from, DateTime to)
        {
            var request = new QueryInvoiceRequest
            {
                DateRange = new DateRange
                {
                    DateType = DateType.Invoicing,
                    From = from,
                    To = to
                },
                SubjectType = SubjectType.Subject1,
                InvoiceNumber = string.IsNullOrEmpty(invoiceNumber) ? null : invoiceNumber,
                KsefNumber = string.IsNullOrEmpty(ksefNumber) ? null : ksefNumber,
                BuyerIdentifier = string.IsNullOrEmpty(nip) ? null : new BuyerIdentifier() { Value = nip, Type = BuyerIdentifierType.Nip }
            };

            return await this.GetSingleConnectKSeFInvoiceNumber(request);
        }

        public async Task ProcessQueryPagesAsync(QueryInvoiceRequest request)
        {
            var context = await this.contextTask.Value;

            // The offset counts pages, not records. The first request uses 0, the next 1, and so
            // on, each asking for up to 250 invoices.
            var offset = 0;
            while (true)
            {
                var client = context.Client();
                var result = await client.QueryInvoiceMetadataAsync(request, order: SortOrder.Asc, pageOffset: offset, pageSize: 250);
                offset++;
                // A failed page throws here, so pages saved before it stay saved and no later page
                // is fetched.
                result.ThrowIfFailed();

                // Each page is mapped, enriched and saved before the next one is requested, so
                // only one page is held at a time.
                await this.SaveInvoices(context, result.Value.Invoices);

                // The loop ends only when the service reports no more pages.
                if (!result.Value.HasMore)
                    break;
            }
        }

        private async Task<IEnumerable<InvoiceSummary>> SearchInvoiceMetadata(KSeFClientHolder context, QueryInvoiceRequest request)
        {
            var client = context.Client();
            // Ten results are enough, because any count above one is rejected by the caller
            // anyway.
            var resultFirstPage = await client.QueryInvoiceMetadataAsync(request, order: SortOrder.Asc, pageOffset: 0, pageSize: 10);
            resultFirstPage.ThrowIfFailed();
            return resultFirstPage.Value.Invoices.ToList();
        }

        private async Task<string> GetSingleConnectKSeFInvoiceNumber(QueryInvoiceRequest request)
        {
            var context = await this.contextTask.Value;
            var invoiceList = await this.SearchInvoiceMetadata(context, request);
            var invoices = invoiceList.ToList();
            // If two matches come back, MultipleDocumentsFoundException is thrown and nothing is
            // saved. With none, NoDocumentsFoundException is thrown. With exactly one, it is saved
            // and its KSeF number is returned.
            if (invoices.Count > 1)
            {
                throw new MultipleDocumentsFoundException();
            }
            else if (invoices.Count == 0)
            {
                throw new NoDocumentsFoundException();
            }

            await this.SaveInvoices(context, invoices);
            return invoices[0].KsefNumber;
        }

        private async Task<IEnumerable<KSeFInvoiceMetadataDto>> EnrichInvoices(IEnumerable<KSeFInvoiceMetadataDto> invoices)
        {
            // All enrichment calls run concurrently. Task.WhenAll returns the results in input
            // order, and a single failure faults the whole save before anything reaches the batch
            // handler.
            var tasks = invoices.Select(invoice => enricher.EnrichAsync(invoice));
            return await Task.WhenAll(tasks);
        }

        private async Task SaveInvoices(KSeFClientHolder context, IEnumerable<InvoiceSummary> invoiceSummary)
        {
            // The mapper receives the client holder as well as the summaries it converts.
            var invoice = invoiceComparison.Map(context, invoiceSummary);
            var invoiceEnriched = await this.EnrichInvoices(invoice);
            await contractorService.SaveMetadataBatch(invoiceEnriched);
        }
    }
}
