// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespace KSeFConnector.Entity: an invoice as
// downloaded (entity, XML and HTML view) and the kinds of files the client can store.
using System;
using KSeFConnector.Entity.Faktura;

namespace KSeFConnector.Entity
{
    public class InvoiceEnvelope
    {
        public IFaktura Entity { get; set; }
        public string Xml { get; set; }
        public string Html { get; set; }
    }

    /// <summary>Files the client writes to its exchange directory.</summary>
    [Flags]
    public enum StoreableFileType
    {
        NONE = 0,
        INVOICE = 1,
        UPO = 2,
        ALL = INVOICE | UPO
    }
}
