/*
 * Groups the optional extra KSeF values of a document: contracts, orders, batch numbers, a
 * contractual exchange rate, transports, delivery terms, an intermediary entity and additional
 * descriptions. The root has no constructor, so its lists and strings start null. Contract and
 * order entries start with an empty number and a null date.
 */
using System;
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// Dodatkowe wartości KSeF dokumentu.
    /// </summary>
    public class DocumentKsefAdditionalValuesRoot
    {
        public List<DocumentKsefValuesContract> Contracts { get; set; }
        public List<DocumentKsefValuesOrder> Orders { get; set; }
        public List<string> BatchNumbers { get; set; }
        public DocumentKsefValuesContractualExchangeRate ContractualExchangeRate { get; set; }
        public List<DocumentKsefValuesTransport> Transports { get; set; }
        public string DeliveryTerms { get; set; }
        /// <summary>
        /// Null when no intermediary is set, which keeps that case apart from an id of zero.
        /// </summary>
        public int? IntermediaryEntity { get; set; }
        public List<AdditionalDescription> AdditionalDescriptions { get; set; }
    }

    public class DocumentKsefValuesContract
    {
        public DateTime? ContractDate { get; set; }
        public string ContractNumber { get; set; }
        public DocumentKsefValuesContract()
        {
            ContractNumber = "";
        }
    }

    public class DocumentKsefValuesOrder
    {
        public DateTime? OrderDate { get; set; }
        public string OrderNumber { get; set; }
        public DocumentKsefValuesOrder()
        {
            OrderNumber = "";
        }
    }
}
