/*
 * Fetches invoice metadata for a date range, split into purchase and sales sides. The Get methods
 * return a bare Task, while the Search methods also take a NIP, an invoice number and a KSeF
 * number and return a string.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using KSeFConnector.Entity;
using Optima.Core.KSeF.Imports.Dto;

namespace Optima.Core.KSeF.Imports.Abstractions
{
    public interface IKSeFMetadataService
    {
        Task GetPurchaseInvoicesMetadata(DateTime from, DateTime to);
        Task GetSalesInvoicesMetadata(DateTime from, DateTime to);
        Task<string> SearchPurchaseInvoicesMetadata(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to);
        Task<string> SearchSalesInvoicesMetadata(string nip, string invoiceNumber, string ksefNumber, DateTime from, DateTime to);
    }
}
