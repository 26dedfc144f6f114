// Stand-in for the e-invoicing SDK (KSeFConnector.*), namespaces KSeFConnector.ApiKsef.Models.*: the
// request and answer models of the public e-invoice service that the code uses (authorisation,
// sessions, statuses, receipts and metadata queries).
using System;
using System.Collections.Generic;

namespace KSeFConnector.ApiKsef.Models.Authorization
{
    public enum ContextIdentifierType
    {
        NIP,
        InternalId,
        NipVatUe
    }

    public class TokenInfo
    {
        public string Token { get; set; }
        public DateTime ValidUntil { get; set; }
    }

    public class AuthenticationResponse
    {
        public TokenInfo AccessToken { get; set; }
        public TokenInfo RefreshToken { get; set; }
    }

    public class RefreshTokenResponse
    {
        public TokenInfo AccessToken { get; set; }
    }
}

namespace KSeFConnector.ApiKsef.Models.Common
{
    public enum SortOrder
    {
        Asc,
        Desc
    }
}

namespace KSeFConnector.ApiKsef.Models.Status
{
    /// <summary>Processing status of a sent invoice; the number is the service's status code.</summary>
    public enum InvoiceStatusEnum
    {
        Received = 100,
        Processing = 150,
        Success = 200,
        Duplicate = 440,
        SchemaError = 450
    }

    public class StatusInfo<T>
    {
        public T StatusEnum { get; set; }
        public int Code { get; set; }
        public string Description { get; set; }
        public List<string> Details { get; set; } = new List<string>();
    }
}

namespace KSeFConnector.ApiKsef.Models.Sessions
{
    using KSeFConnector.ApiKsef.Models.Status;

    public class OnlineSessionResponse
    {
        public string ReferenceNumber { get; set; }
    }

    public class SendingEnvelope
    {
        public string ElementReferenceNumber { get; set; }
    }

    public class SessionInvoice
    {
        public string KsefNumber { get; set; }
        public string InvoiceHash { get; set; }
        public StatusInfo<InvoiceStatusEnum> Status { get; set; }
    }

    /// <summary>The official receipt (UPO) of a session: one entry per invoice it stored.</summary>
    public class Potwierdzenie
    {
        public PotwierdzenieDokument[] Dokument { get; set; }
    }

    public class PotwierdzenieDokument
    {
        public string NipSprzedawcy { get; set; }
        public string NumerKSeFDokumentu { get; set; }
        public DateTime DataWystawieniaFaktury { get; set; }
        public DateTime DataPrzeslaniaDokumentu { get; set; }
        public DateTime DataNadaniaNumeruKSeF { get; set; }
    }
}

namespace KSeFConnector.ApiKsef.Models.Invoices
{
    public enum DateType
    {
        Issue,
        Invoicing,
        PermanentStorage
    }

    /// <summary>Subject1: the context is the seller; Subject2: the buyer.</summary>
    public enum SubjectType
    {
        Subject1,
        Subject2,
        Subject3
    }

    public enum BuyerIdentifierType
    {
        None,
        Nip,
        VatUe,
        Other
    }

    public class DateRange
    {
        public DateType DateType { get; set; }
        public DateTime From { get; set; }
        public DateTime? To { get; set; }
    }

    public class BuyerIdentifier
    {
        public BuyerIdentifierType Type { get; set; }
        public string Value { get; set; }
    }

    public class QueryInvoiceRequest
    {
        public SubjectType SubjectType { get; set; }
        public DateRange DateRange { get; set; }
        public string KsefNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string SellerNip { get; set; }
        public BuyerIdentifier BuyerIdentifier { get; set; }
    }

    public class InvoiceSeller
    {
        public string Nip { get; set; }
        public string Name { get; set; }
    }

    public class InvoiceBuyer
    {
        public BuyerIdentifier Identifier { get; set; }
        public string Name { get; set; }
    }

    public class FormCode
    {
        public string SystemCode { get; set; }
        public string SchemaVersion { get; set; }
    }

    public class InvoiceSummary
    {
        public string KsefNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTimeOffset InvoicingDate { get; set; }
        public DateTimeOffset AcquisitionDate { get; set; }
        public InvoiceSeller Seller { get; set; }
        public InvoiceBuyer Buyer { get; set; }
        public decimal NetAmount { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal VatAmount { get; set; }
        public string Currency { get; set; }
        public FormCode FormCode { get; set; }
    }

    public class QueryInvoiceMetadataResponse
    {
        public List<InvoiceSummary> Invoices { get; set; } = new List<InvoiceSummary>();
        public bool HasMore { get; set; }
    }
}
