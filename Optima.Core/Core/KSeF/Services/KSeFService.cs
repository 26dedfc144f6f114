/*
 * Acts as a single facade over KSeF operations by forwarding each call unchanged to one of three
 * injected services. Sending invoices, reading the UPO and checking session status go to the
 * export service. Lookups by KSeF number or search criteria go to the import service. Verification
 * URL generation goes to the offline service. The class keeps no state beyond those references, so
 * calls need no particular order, and results, including null invoice ids, pass straight back to
 * the caller.
 */
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.Entity;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Imports.Service;
using Optima.Core.KSeF.Offline;
using Optima.Results;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Services
{
    public class KSeFService : IKSeFService
    {
        private readonly IKSeFExportService _ksefExportService;
        private readonly IKSeFImportService _kSeFImportService;
        private readonly IKSeFOfflineService _offlineService;

        public KSeFService(IKSeFExportService ksefExportService, IKSeFImportService kSeFImportService, IKSeFOfflineService offlineService)
        {
            _ksefExportService = ksefExportService;
            _kSeFImportService = kSeFImportService;
            _offlineService = offlineService;
        }

        public async Task<KSeFUpoDto> GetUpo(int invoiceId)
        {
            return await _ksefExportService.GetUpo(invoiceId);
        }

        public async Task<SendingEnvelope> SendInvoice(CDNHlmn.DokumentHaMag invoice)
        {
            return await _ksefExportService.SendInvoice(invoice);
        }

        public async Task<SendingEnvelope> SendInvoice(int invoiceId)
        {
            return await _ksefExportService.SendInvoice(invoiceId);
        }

        /// <summary>
        /// A null result from the import service is returned as it is, and no other search is tried
        /// here.
        /// </summary>
        public async Task<int?> GetInvoiceId(string ksefNumber)
        {
            return await _kSeFImportService.GetInvoiceId(ksefNumber);
        }

        public async Task<int?> SearchPurchaseInvoices(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to)
        {
            return await _kSeFImportService.SearchPurchaseInvoices(nip, invoiceNumber, ksefNumber, from, to);
        }

        public async Task<int?> SearchSalesInvoices(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to)
        {
            return await _kSeFImportService.SearchSalesInvoices(nip, invoiceNumber, ksefNumber, from, to);
        }

        public async Task<SessionInvoice> GetInvoiceStatus(KSeFInvoiceMetadata kSeFInvoiceMetadata)
        {
            return await _ksefExportService.GetInvoiceStatus(kSeFInvoiceMetadata);
        }

        /// <summary>
        /// Unlike the other members, this one is synchronous and calls the static Client instead of
        /// an injected service.
        /// </summary>
        public string TransformInvoiceXMLToHTML(string invoiceXml)
        {
            return Client.TransformInvoiceXMLToHTML(invoiceXml);
        }

        /// <summary>
        /// The public name differs from the offline method it calls, and the Result from
        /// UpdateInvoiceVerificationUrl is returned without being inspected.
        /// </summary>
        public async Task<Result> GenerateVerificationUrls(int invoiceId)
        {
            return await _offlineService.UpdateInvoiceVerificationUrl(invoiceId);
        }
    }
}
