/*
 * Builds the description key/value entries, the list of related document numbers and two JPK flags
 * for a KSeF invoice export from data already loaded for one document. MapDescriptions reads the
 * header description, then each line's JSON additional values and product description, then the
 * document-level additional values, and cuts every key and value to 256 characters.
 * MapRelatedDocuments is the only member that touches the database. It opens a company connection
 * through the injected factory and calls a scalar SQL function. MapJpkCodes reads only the loaded
 * JPK code list.
 */
using Dapper;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public class DocumentMetadataMapper
    {
        private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

        public DocumentMetadataMapper(IOptimaDbConnectionFactory dbConnectionFactory)
        {
            _dbConnectionFactory = dbConnectionFactory;
        }

        /// <summary>
        /// Entries come out in a fixed order: the header description first, then each line in
        /// element order, then the document-level entries. The method returns null rather than an
        /// empty array when nothing was collected, so callers must handle null. A 300-character
        /// header description is stored as its first 256 characters.
        /// </summary>
        public KluczWartosc[] MapDescriptions(InvoiceDataSet invoiceData, DocumentHeaderModel documentHeaderModel, DocumentKsefAdditionalValuesRoot documentAdditionalValues)
        {
            var documentElements = invoiceData.DocumentElements.ToList();
            var descriptions = new List<KluczWartosc>();
            
            if (!string.IsNullOrEmpty(documentHeaderModel.Description))
            {
                descriptions.Add(new KluczWartosc
                {
                    Klucz = "Opis faktury",
                    Wartosc = documentHeaderModel.Description.Length > 256? documentHeaderModel.Description.Substring(0, 256): documentHeaderModel.Description
                });
            }
            
            foreach (var element in documentElements)
            {
                // For each line, the entries from its JSON come before that line's product
                // description entry.
                descriptions.AddRange(AdditonalValuesForInvoiceLineItem(element.KSeFAdditionalValues, element.LineNumber));
      
                if (!string.IsNullOrEmpty(element.ProductDescription))
                {
                    descriptions.Add(new KluczWartosc
                    {
                        NrWiersza = element.LineNumber.ToString(),
                        Klucz = ("Opis pozycji " + element.ProductName).Length > 256? ("Opis pozycji " + element.ProductName).Substring(0, 256): "Opis pozycji " + element.ProductName,
                        Wartosc = element.ProductDescription.Length > 256 ? element.ProductDescription.Substring(0, 256) : element.ProductDescription
                    });
                }
            }
            
            descriptions.AddRange(DescriptionsFromAdditionalValues(documentAdditionalValues));

            return descriptions.Count > 0 ? descriptions.ToArray() : null;
        }

        /// <summary>
        /// A null or whitespace string gives an empty list without parsing. Text that is not valid
        /// JSON makes JsonSerializer throw. Each entry carries the line number as NrWiersza, and
        /// its key and value are cut to 256 characters.
        /// </summary>
        public static List<KluczWartosc> AdditonalValuesForInvoiceLineItem(string kSeFAdditionalValues, int lineNumber)
        {
            var descriptions = new List<KluczWartosc>();
            
            if (!string.IsNullOrWhiteSpace(kSeFAdditionalValues))
            {
                var additionalValues = JsonSerializer.Deserialize<LineItemKsefAdditionalValuesRoot>(kSeFAdditionalValues);
                
                if (additionalValues?.AdditionalDescriptions?.Count > 0)
                {
                    descriptions = additionalValues.AdditionalDescriptions.Select(c => new KluczWartosc
                    {
                        NrWiersza = lineNumber.ToString(),
                        Klucz = c.Key.Length > 256 ? c.Key.Substring(0, 256) : c.Key,
                        Wartosc = c.Value.Length > 256 ? c.Value.Substring(0, 256) : c.Value,
                    }).ToList();
                }
            }
            
            return descriptions;
        }

        /// <summary>
        /// These entries get no NrWiersza, which sets them apart from the per-line entries. A null
        /// root or an empty dictionary gives an empty list.
        /// </summary>
        public static List<KluczWartosc> DescriptionsFromAdditionalValues(DocumentKsefAdditionalValuesRoot additionalValues)
        {
            var descriptions = new List<KluczWartosc>();

            if (additionalValues?.AdditionalDescriptions?.Count > 0)
            {
                descriptions = additionalValues.AdditionalDescriptions
                    .Select(c => new KluczWartosc
                    {
                        Klucz = c.Key.Length > 256 ? c.Key.Substring(0, 256) : c.Key,
                        Wartosc = c.Value.Length > 256 ? c.Value.Substring(0, 256) : c.Value,
                    }).ToList();
            }

            return descriptions;
        }

        /// <summary>
        /// Only the two sales invoice kinds checked here reach the database, and every other kind
        /// returns null. Each call opens and disposes its own connection.
        /// </summary>
        public string[] MapRelatedDocuments(DocumentHeaderModel documentHeaderModel)
        {
            if (documentHeaderModel.DocumentKind != (int)DocumentKind.SalesInvoiceSORelease && documentHeaderModel.DocumentKind != (int)DocumentKind.SalesInvoiceSalesOrder)
                return null;

            using (var connection = _dbConnectionFactory.CreateCompanyConnection())
            {
                const string sql = 
                                    @" select [CDN].[TrNNumeryDokSkoj] (@transactionId,306)";

                // A null scalar result becomes an empty string, so it takes the same null-return
                // path as an empty result.
                var result = connection.ExecuteScalar<string>(sql, new { transactionId = documentHeaderModel.TransactionId }) ?? string.Empty;
                
                // The result is split on commas with no trimming, so "A, B" gives "A" and " B".
                return result.Length > 0 ? result.Split(',') : null;
            }
        }

        /// <summary>
        /// Both outputs are set to null before the early return, so every path assigns them. A flag
        /// becomes 1 only when its code id appears in the list and is never set to 0.
        /// </summary>
        public void MapJpkCodes(InvoiceDataSet invoiceData, out sbyte? invoiceLinkedBuyer, out sbyte? invoiceForReceipt)
        {
            invoiceLinkedBuyer = null;
            invoiceForReceipt = null;
            var JpkCodes = invoiceData.DocumentJpkCodes?.ToList();
            if (JpkCodes == null || !JpkCodes.Any())
                return;

            if (JpkCodes.Exists(code => code.CodeId == 16))
            {
                invoiceLinkedBuyer = 1;
            }

            if (JpkCodes.Exists(code => code.CodeId == 30))
            {
                invoiceForReceipt = 1;
            }
        }
    }
}
