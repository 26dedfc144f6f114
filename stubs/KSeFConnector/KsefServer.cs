// Stand-in for the public e-invoice service (KSeF) that the e-invoicing SDK's Client calls, in
// process: one store per environment. It issues the tokens a user generates in the service's
// portal, authorises contexts, opens online sessions, gives each accepted invoice a KSeF number and
// keeps its XML, answers status, receipt (UPO), download and metadata queries over what it holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFConnector.ApiKsef.Models.Common;
using KSeFConnector.ApiKsef.Models.Invoices;
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.ApiKsef.Models.Status;
using KSeFConnector.Entity.Enums;

namespace KSeFConnector
{
    public class KsefServer
    {
        private static readonly Dictionary<ConnectionMode, KsefServer> environments = new Dictionary<ConnectionMode, KsefServer>();

        private readonly Dictionary<string, string> ksefTokens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> challenges = new Dictionary<string, string>();
        private readonly Dictionary<string, (string Nip, DateTime ValidUntil)> accessTokens = new Dictionary<string, (string, DateTime)>();
        private readonly Dictionary<string, (string Nip, DateTime ValidUntil)> refreshTokens = new Dictionary<string, (string, DateTime)>();
        private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private readonly List<StoredInvoice> invoices = new List<StoredInvoice>();

        /// <summary>How long an access token lives; a client refreshes it with its refresh token.</summary>
        private static readonly TimeSpan AccessTokenLifetime = TimeSpan.FromMinutes(15);

        public static KsefServer For(ConnectionMode mode)
        {
            lock (environments)
            {
                if (!environments.TryGetValue(mode, out var server))
                {
                    server = new KsefServer();
                    environments[mode] = server;
                }

                return server;
            }
        }

        internal class Session
        {
            public string ReferenceNumber;
            public string Nip;
            public InvoiceSchema Schema;
            public bool Open;
            public List<StoredInvoice> Invoices = new List<StoredInvoice>();
        }

        internal class StoredInvoice
        {
            public string ElementReferenceNumber;
            public string SessionReferenceNumber;
            public string KsefNumber;
            public string InvoiceNumber;
            public string SellerNip;
            public string SellerName;
            public string BuyerNip;
            public string BuyerName;
            public DateTime IssueDate;
            public DateTime InvoicingDate;
            public decimal Net;
            public decimal Vat;
            public decimal Gross;
            public string Currency;
            public string SystemCode;
            public string SchemaVersion;
            public string Xml;
            public string Hash;
            public StatusInfo<InvoiceStatusEnum> Status;
        }

        /// <summary>The portal: a user of the context generates a token for later sign-ins.</summary>
        public string IssueKsefToken(string nip)
        {
            var token = $"{DateTime.UtcNow:yyyyMMdd}-{NewId(12)}|nip-{nip}|{NewId(32)}";
            lock (this)
            {
                ksefTokens[token] = nip;
            }

            return token;
        }

        internal string Challenge(string nip)
        {
            var challenge = $"{DateTime.UtcNow:yyyyMMdd}-CR-{NewId(20)}";
            lock (this)
            {
                challenges[challenge] = nip;
            }

            return challenge;
        }

        internal AuthenticationResponse AuthoriseWithToken(string nip, string token)
        {
            lock (this)
            {
                if (!ksefTokens.TryGetValue(token ?? string.Empty, out var owner) || owner != nip)
                {
                    throw new KsefServiceException(401, "The KSeF token is not valid for this context.");
                }

                return Authorise(nip);
            }
        }

        /// <summary>Signed challenges: the challenge must be one this service gave for the context.</summary>
        internal AuthenticationResponse AuthoriseWithSignedChallenge(string nip, string challenge)
        {
            lock (this)
            {
                if (!challenges.TryGetValue(challenge ?? string.Empty, out var owner) || owner != nip)
                {
                    throw new KsefServiceException(401, "Unknown or used authorisation challenge.");
                }

                challenges.Remove(challenge);
                return Authorise(nip);
            }
        }

        private AuthenticationResponse Authorise(string nip)
        {
            var access = new TokenInfo { Token = NewId(40), ValidUntil = DateTime.Now.Add(AccessTokenLifetime) };
            var refresh = new TokenInfo { Token = NewId(40), ValidUntil = DateTime.Now.AddDays(7) };
            accessTokens[access.Token] = (nip, access.ValidUntil);
            refreshTokens[refresh.Token] = (nip, refresh.ValidUntil);
            return new AuthenticationResponse { AccessToken = access, RefreshToken = refresh };
        }

        internal RefreshTokenResponse Refresh(string refreshToken)
        {
            lock (this)
            {
                if (!refreshTokens.TryGetValue(refreshToken ?? string.Empty, out var owner) || owner.ValidUntil <= DateTime.Now)
                {
                    throw new KsefServiceException(401, "The refresh token is not valid.");
                }

                var access = new TokenInfo { Token = NewId(40), ValidUntil = DateTime.Now.Add(AccessTokenLifetime) };
                accessTokens[access.Token] = (owner.Nip, access.ValidUntil);
                return new RefreshTokenResponse { AccessToken = access };
            }
        }

        /// <summary>The context (NIP) an access token stands for.</summary>
        internal string Context(string accessToken)
        {
            lock (this)
            {
                if (accessToken == null || !accessTokens.TryGetValue(accessToken, out var owner) || owner.ValidUntil <= DateTime.Now)
                {
                    throw new KsefServiceException(401, "Unauthorized: no valid access token.");
                }

                return owner.Nip;
            }
        }

        internal OnlineSessionResponse OpenSession(string nip, InvoiceSchema schema)
        {
            var session = new Session { ReferenceNumber = $"{DateTime.UtcNow:yyyyMMdd}-SO-{NewId(20)}", Nip = nip, Schema = schema, Open = true };
            lock (this)
            {
                sessions[session.ReferenceNumber] = session;
            }

            return new OnlineSessionResponse { ReferenceNumber = session.ReferenceNumber };
        }

        private Session FindSession(string nip, string referenceNumber)
        {
            if (referenceNumber == null || !sessions.TryGetValue(referenceNumber, out var session) || session.Nip != nip)
            {
                throw new KsefServiceException(404, $"Session {referenceNumber} not found.");
            }

            return session;
        }

        internal void CloseSession(string nip, string referenceNumber)
        {
            lock (this)
            {
                FindSession(nip, referenceNumber).Open = false;
            }
        }

        /// <summary>
        /// Takes one invoice into an open session: a schema error or a duplicate (same seller and
        /// number) is refused with its status; an accepted invoice gets its KSeF number.
        /// </summary>
        internal SendingEnvelope Accept(string nip, string sessionReference, StoredInvoice invoice, IList<string> schemaErrors)
        {
            lock (this)
            {
                var session = FindSession(nip, sessionReference);
                if (!session.Open)
                {
                    throw new KsefServiceException(400, $"Session {sessionReference} is closed.");
                }

                invoice.SessionReferenceNumber = sessionReference;
                invoice.ElementReferenceNumber = $"{DateTime.UtcNow:yyyyMMdd}-EE-{NewId(20)}";
                invoice.InvoicingDate = DateTime.Now;
                if (schemaErrors.Count > 0)
                {
                    invoice.Status = Status(InvoiceStatusEnum.SchemaError, "Invoice schema verification failed", schemaErrors);
                }
                else if (invoice.SellerNip != nip)
                {
                    invoice.Status = Status(InvoiceStatusEnum.SchemaError, "Seller does not match the session context", new[] { invoice.SellerNip });
                }
                else if (invoices.Any(i => i.KsefNumber != null && i.SellerNip == invoice.SellerNip && i.InvoiceNumber == invoice.InvoiceNumber))
                {
                    invoice.Status = Status(InvoiceStatusEnum.Duplicate, "Duplicate invoice", new[] { invoice.InvoiceNumber });
                }
                else
                {
                    invoice.KsefNumber = $"{invoice.SellerNip}-{invoice.InvoicingDate:yyyyMMdd}-{NewId(12)}-{NewId(2)}";
                    invoice.Status = Status(InvoiceStatusEnum.Success, "Invoice accepted", new string[0]);
                    invoices.Add(invoice);
                }

                session.Invoices.Add(invoice);
                return new SendingEnvelope { ElementReferenceNumber = invoice.ElementReferenceNumber };
            }
        }

        private static StatusInfo<InvoiceStatusEnum> Status(InvoiceStatusEnum status, string description, IEnumerable<string> details)
            => new StatusInfo<InvoiceStatusEnum> { StatusEnum = status, Code = (int)status, Description = description, Details = details.ToList() };

        internal StoredInvoice SessionInvoice(string nip, string sessionReference, string elementReference)
        {
            lock (this)
            {
                return FindSession(nip, sessionReference).Invoices.FirstOrDefault(i => i.ElementReferenceNumber == elementReference)
                       ?? throw new KsefServiceException(404, $"Invoice {elementReference} not found in session {sessionReference}.");
            }
        }

        /// <summary>The receipt of a session: every invoice the session stored, in sending order.</summary>
        internal Potwierdzenie Upo(string nip, string sessionReference, string ksefNumber)
        {
            lock (this)
            {
                var stored = FindSession(nip, sessionReference).Invoices.Where(i => i.KsefNumber != null).ToList();
                if (stored.All(i => i.KsefNumber != ksefNumber))
                {
                    throw new KsefServiceException(404, $"No receipt for {ksefNumber} in session {sessionReference}.");
                }

                return new Potwierdzenie
                {
                    Dokument = stored.OrderBy(i => i.KsefNumber == ksefNumber).Select(i => new PotwierdzenieDokument
                    {
                        NipSprzedawcy = i.SellerNip,
                        NumerKSeFDokumentu = i.KsefNumber,
                        DataWystawieniaFaktury = i.IssueDate,
                        DataPrzeslaniaDokumentu = i.InvoicingDate,
                        DataNadaniaNumeruKSeF = i.InvoicingDate
                    }).ToArray()
                };
            }
        }

        /// <summary>An invoice can be read by its seller and its buyer.</summary>
        internal StoredInvoice Invoice(string nip, string ksefNumber)
        {
            lock (this)
            {
                return invoices.FirstOrDefault(i => i.KsefNumber == ksefNumber && (i.SellerNip == nip || i.BuyerNip == nip))
                       ?? throw new KsefServiceException(404, $"Invoice {ksefNumber} not found.");
            }
        }

        internal QueryInvoiceMetadataResponse Query(string nip, QueryInvoiceRequest request, SortOrder order, int pageOffset, int pageSize)
        {
            IEnumerable<StoredInvoice> found;
            lock (this)
            {
                found = invoices.ToList();
            }

            found = request.SubjectType == SubjectType.Subject1 ? found.Where(i => i.SellerNip == nip) : found.Where(i => i.BuyerNip == nip);
            if (request.DateRange != null)
            {
                Func<StoredInvoice, DateTime> date = request.DateRange.DateType == DateType.Issue ? i => i.IssueDate : i => i.InvoicingDate;
                found = found.Where(i => date(i) >= request.DateRange.From && (request.DateRange.To == null || date(i) <= request.DateRange.To));
            }

            if (request.KsefNumber != null) found = found.Where(i => i.KsefNumber == request.KsefNumber);
            if (request.InvoiceNumber != null) found = found.Where(i => i.InvoiceNumber == request.InvoiceNumber);
            if (request.SellerNip != null) found = found.Where(i => i.SellerNip == request.SellerNip);
            if (request.BuyerIdentifier?.Value != null) found = found.Where(i => i.BuyerNip == request.BuyerIdentifier.Value);

            found = order == SortOrder.Asc ? found.OrderBy(i => i.InvoicingDate) : found.OrderByDescending(i => i.InvoicingDate);
            var all = found.ToList();
            var page = all.Skip(pageOffset * pageSize).Take(pageSize).ToList();
            return new QueryInvoiceMetadataResponse
            {
                HasMore = (pageOffset + 1) * pageSize < all.Count,
                Invoices = page.Select(i => new InvoiceSummary
                {
                    KsefNumber = i.KsefNumber,
                    InvoiceNumber = i.InvoiceNumber,
                    InvoicingDate = i.InvoicingDate,
                    AcquisitionDate = i.InvoicingDate,
                    Seller = new InvoiceSeller { Nip = i.SellerNip, Name = i.SellerName },
                    Buyer = new InvoiceBuyer { Identifier = new BuyerIdentifier { Type = BuyerIdentifierType.Nip, Value = i.BuyerNip }, Name = i.BuyerName },
                    NetAmount = i.Net,
                    VatAmount = i.Vat,
                    GrossAmount = i.Gross,
                    Currency = i.Currency,
                    FormCode = new FormCode { SystemCode = i.SystemCode, SchemaVersion = i.SchemaVersion }
                }).ToList()
            };
        }

        private static string NewId(int length)
        {
            var bytes = new byte[(length + 1) / 2];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }

            return string.Concat(bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture))).Substring(0, length);
        }

        internal static string Hash(byte[] content)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(content));
            }
        }
    }

    /// <summary>An error answer of the public service, with its HTTP-like code.</summary>
    public class KsefServiceException : Exception
    {
        public KsefServiceException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }
}
