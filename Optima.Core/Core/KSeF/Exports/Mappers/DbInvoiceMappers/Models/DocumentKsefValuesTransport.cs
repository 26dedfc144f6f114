/*
 * Groups the transport details of a document: the transport type, carrier, order number, cargo,
 * start and end times, and the route given as a from address, any number of via addresses and a to
 * address. The nested objects and the via list are created with each instance, so a fresh object
 * can be filled in through nested setters without null checks. The two timestamps are nullable,
 * and null means no value was given.
 */
using Optima.Core.KSeF.Exports.Dto.Enums;
using System;
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// ShipmentVia starts empty, and addresses are added to it in route order.
    /// </summary>
    public class DocumentKsefValuesTransport
    {
        /// <summary>
        /// RodzajTransportu
        /// </summary>
        public DocumentKsefValuesTransportType TransportType { get; set; } = new DocumentKsefValuesTransportType();

        /// <summary>
        /// PrzewoznikInfo
        /// </summary>
        public DocumentKsefValuesCarrier Carrier { get; set; } = new DocumentKsefValuesCarrier();

        /// <summary>
        /// NrZleceniaTransportu
        /// </summary>
        public string TransportOrderNumber { get; set; } = "";

        /// <summary>
        /// CechyPrzesylki, LadunekInfo
        /// </summary>
        public DocumentKsefValuesCargo Cargo { get; set; } = new DocumentKsefValuesCargo();

        /// <summary>
        /// DataRozpoczeciaTransportu
        /// </summary>
        public DateTime? TransportStartDateTime { get; set; }

        /// <summary>
        /// DataZakonczeniaTransportu
        /// </summary>
        public DateTime? TransportEndDateTime { get; set; }

        /// <summary>
        /// WysylkaZ
        /// </summary>
        public DocumentKsefValuesAddress ShipmentFrom { get; set; } = new DocumentKsefValuesAddress();

        /// <summary>
        /// WysylkaPrzez
        /// </summary>
        public List<DocumentKsefValuesAddress> ShipmentVia { get; set; } = new List<DocumentKsefValuesAddress>();

        /// <summary>
        /// WysylkaDo
        /// </summary>
        public DocumentKsefValuesAddress ShipmentTo { get; set; } = new DocumentKsefValuesAddress();
    }
}
