/*
 * Sends an invoice, given either as a DokumentHaMag object or as its integer id, and both forms
 * yield a SendingEnvelope. The service also fetches a UPO, invoice ids and invoice status,
 * searches purchase and sales invoices, and generates verification URLs. TransformInvoiceXMLToHTML
 * is its only synchronous member, turning an invoice XML string into HTML.
 */
using System;
using System.Threading.Tasks;
using CDNHlmn;
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.Entity;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Results;
using Optima.Results.Messages;


namespace Optima.Core.KSeF.Services
{
    public interface IKSeFService
    {
        Task<KSeFUpoDto> GetUpo(int invoiceId);
        Task<SendingEnvelope> SendInvoice(DokumentHaMag invoice);
        Task<SendingEnvelope> SendInvoice(int invoiceId);
        Task<int?> GetInvoiceId(string ksefNumber);
        Task<int?> SearchPurchaseInvoices(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to);
        Task<int?> SearchSalesInvoices(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to);
        Task<SessionInvoice> GetInvoiceStatus(KSeFInvoiceMetadata kSeFInvoiceMetadata);
        string TransformInvoiceXMLToHTML(string invoiceXml);
        Task<Result> GenerateVerificationUrls(int invoiceId);
    }
}
