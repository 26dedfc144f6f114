/*
 * Imports purchase and sales invoices over a date range. Unlike the metadata service, its Search
 * methods return a nullable integer, and GetInvoiceId maps a KSeF number to one.
 */
using System;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Imports.Service
{
    public interface IKSeFImportService
    {
        Task<int?> GetInvoiceId(string ksefNumber);
        Task GetPurchaseInvoicesMetadata(DateTime from, DateTime to);
        Task GetSalesInvoicesMetadata(DateTime from, DateTime to);
        Task<int?> SearchPurchaseInvoices(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to);
        Task<int?> SearchSalesInvoices(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to);
    }
}
