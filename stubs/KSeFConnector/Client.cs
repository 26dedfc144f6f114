// Stand-in for the e-invoicing SDK (KSeFConnector.*): its Client, which signs in to the public
// e-invoice service (here the in-process KsefServer of the chosen environment), keeps the access
// and refresh tokens, sends invoices in online sessions, reads statuses, receipts (UPO), invoices
// and metadata; its static helpers check an invoice against the schema and render invoice XML as
// HTML. Invoices are written and read as XML by XmlSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFConnector.ApiKsef.Models.Common;
using KSeFConnector.ApiKsef.Models.Invoices;
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.Common;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura;
using KSeFConnector.Exceptions;

namespace KSeFConnector
{
    public class ClientParameters
    {
        public string ContextIdentifierValue { get; set; }
        public ContextIdentifierType ContextIdentifierType { get; set; }
        public ConnectionMode ConnectionMode { get; set; }
        public string ExchangeDirectory { get; set; }
        public bool AutoRefreshAccessToken { get; set; }
        public TokenInfo CurrentRefreshToken { get; set; }
    }

    public class Client
    {
        private readonly ClientParameters parameters;
        private readonly KsefServer server;
        private string openSession;

        public Client(ClientParameters parameters)
        {
            this.parameters = parameters;
            server = KsefServer.For(parameters.ConnectionMode);
            CurrentRefreshToken = parameters.CurrentRefreshToken;
        }

        public StoreableFileType FilesToStore { get; set; } = StoreableFileType.ALL;
        public TokenInfo CurrentRefreshToken { get; private set; }
        public TokenInfo CurrentAccessToken { get; private set; }

        private string Nip => parameters.ContextIdentifierValue;

        public Task<Result<AuthenticationResponse>> AuthorizationWithKsefTokenAsync(string ksefToken)
            => Authorise(() => server.AuthoriseWithToken(Nip, ksefToken));

        /// <summary>Signs the service's challenge with the private key of the certificate.</summary>
        public Task<Result<AuthenticationResponse>> AuthorizationAsync(X509Certificate2 certificate)
            => Authorise(() => server.AuthoriseWithSignedChallenge(Nip, SignedChallenge(certificate)));

        /// <summary>The signer gets the authorisation request and returns it signed (XML-DSig).</summary>
        public Task<Result<AuthenticationResponse>> AuthorizationWithCustomSignerAsync(Func<XDocument, Task<string>> signer)
            => Authorise(async () =>
            {
                var request = AuthorisationRequest(server.Challenge(Nip));
                var signed = new XmlDocument { PreserveWhitespace = true };
                signed.LoadXml(await signer(request));
                var signature = signed.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>().FirstOrDefault()
                                ?? throw new KsefServiceException(400, "The authorisation request is not signed.");
                var check = new SignedXml(signed);
                check.LoadXml(signature);
                if (!check.CheckSignature())
                {
                    throw new KsefServiceException(401, "The signature of the authorisation request is not valid.");
                }

                return server.AuthoriseWithSignedChallenge(Nip, signed.DocumentElement["Challenge"]?.InnerText);
            });

        /// <summary>A KSeF certificate (Base64 DER) with its private key (Base64 PKCS#12 under the password).</summary>
        public Task<Result<AuthenticationResponse>> AuthorizationWithKsefCertAsync(string certificate, string privateKey, string password)
            => Authorise(() =>
            {
                var publicPart = new X509Certificate2(Convert.FromBase64String(certificate));
                X509Certificate2 withKey;
                try
                {
                    withKey = new X509Certificate2(Convert.FromBase64String(privateKey), password, X509KeyStorageFlags.Exportable);
                }
                catch (CryptographicException e)
                {
                    throw new InvalidOperationException("The private key cannot be opened with the password given.", e);
                }

                if (withKey.Thumbprint != publicPart.Thumbprint)
                {
                    throw new InvalidOperationException("The private key does not belong to the certificate.");
                }

                return server.AuthoriseWithSignedChallenge(Nip, SignedChallenge(withKey));
            });

        private string SignedChallenge(X509Certificate2 certificate)
        {
            if (!certificate.HasPrivateKey)
            {
                throw new InvalidOperationException("The certificate has no private key.");
            }

            if (DateTime.Now < certificate.NotBefore || DateTime.Now > certificate.NotAfter)
            {
                throw new KsefServiceException(401, "The certificate is not valid now.");
            }

            var challenge = server.Challenge(Nip);
            var data = Encoding.UTF8.GetBytes(challenge);
            // Only the bare challenge text reaches the server here, and the signature is checked
            // locally and never sent. The public service instead receives the signed XML
            // authorisation request and checks the signature itself.
            var signature = ((RSA)certificate.PrivateKey).SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            if (!((RSA)certificate.PublicKey.Key).VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            {
                throw new KsefServiceException(401, "The challenge signature is not valid.");
            }

            return challenge;
        }

        private XDocument AuthorisationRequest(string challenge)
        {
            XNamespace ns = "http://ksef.mf.gov.pl/auth/token/2.0";
            return new XDocument(new XElement(ns + "AuthTokenRequest",
                new XElement(ns + "Challenge", challenge),
                new XElement(ns + "ContextIdentifier", new XElement(ns + "Nip", Nip)),
                new XElement(ns + "SubjectIdentifierType", "certificateSubject")));
        }

        private async Task<Result<AuthenticationResponse>> Authorise(Func<Task<AuthenticationResponse>> authorise)
        {
            var result = await Call(async () => await authorise(), false);
            if (result.IsSuccess)
            {
                CurrentAccessToken = result.Value.AccessToken;
                CurrentRefreshToken = result.Value.RefreshToken;
            }

            return result;
        }

        private Task<Result<AuthenticationResponse>> Authorise(Func<AuthenticationResponse> authorise)
            => Authorise(() => Task.FromResult(authorise()));

        public Task<Result<RefreshTokenResponse>> AccessTokenRefreshAsync(string refreshToken)
            => Call(() =>
            {
                var response = server.Refresh(refreshToken);
                CurrentAccessToken = response.AccessToken;
                return Task.FromResult(response);
            }, false);

        public Task<Result<OnlineSessionResponse>> OpenOnlineSessionAsync(InvoiceSchema schema)
            => Call(() =>
            {
                var session = server.OpenSession(server.Context(CurrentAccessToken?.Token), schema);
                openSession = session.ReferenceNumber;
                return Task.FromResult(session);
            });

        public Task<Result<bool>> CloseOnlineSessionAsync(string sessionReferenceNumber)
            => Call(() =>
            {
                server.CloseSession(server.Context(CurrentAccessToken?.Token), sessionReferenceNumber);
                if (openSession == sessionReferenceNumber)
                {
                    openSession = null;
                }

                return Task.FromResult(true);
            });

        public Task<Result<SendingEnvelope>> SendInvoiceAsync(IFaktura invoice)
            => Call(() => Task.FromResult(Send(Serialize(invoice), false)));

        /// <summary>Sends invoice XML as it is; offline marks an invoice issued in offline mode.</summary>
        public Task<Result<SendingEnvelope>> SendInvoiceAsync(byte[] invoiceXml, bool offline)
            => Call(() => Task.FromResult(Send(invoiceXml, offline)));

        private SendingEnvelope Send(byte[] xml, bool offline)
        {
            var nip = server.Context(CurrentAccessToken?.Token);
            if (openSession == null)
            {
                throw new InvalidOperationException("No online session is open.");
            }

            var errors = new List<string>();
            IFaktura entity = null;
            try
            {
                entity = Deserialize(Encoding.UTF8.GetString(xml));
                errors.AddRange(SchemaErrors(entity).Select(e => e.Message));
            }
            catch (InvalidOperationException e)
            {
                errors.Add(e.InnerException?.Message ?? e.Message);
            }

            var fa = (entity as Entity.Faktura.FA3.Faktura)?.Fa ?? (entity as Entity.Faktura.FA2.Faktura)?.Fa;
            var stored = new KsefServer.StoredInvoice
            {
                InvoiceNumber = fa?.NumerFaktury,
                SellerNip = entity?.Podmiot1?.DaneIdentyfikacyjne?.NIP,
                SellerName = entity?.Podmiot1?.DaneIdentyfikacyjne?.Nazwa,
                BuyerNip = entity?.Podmiot2?.DaneIdentyfikacyjne?.NIP,
                BuyerName = entity?.Podmiot2?.DaneIdentyfikacyjne?.Nazwa,
                IssueDate = fa?.DataWystawienia ?? DateTime.MinValue,
                Gross = fa?.SumaBrutto ?? 0,
                Vat = VatTotal(fa),
                Net = (fa?.SumaBrutto ?? 0) - VatTotal(fa),
                Currency = fa?.KodWaluty.ToString(),
                SystemCode = entity?.Naglowek?.KodFormularza?.KodSystemowy,
                SchemaVersion = entity?.Naglowek?.KodFormularza?.WersjaSchemy,
                Xml = Encoding.UTF8.GetString(xml),
                Hash = KsefServer.Hash(xml)
            };
            var envelope = server.Accept(nip, openSession, stored, errors);
            Store(StoreableFileType.INVOICE, $"{stored.InvoiceNumber ?? envelope.ElementReferenceNumber}{(offline ? ".offline" : string.Empty)}.xml", stored.Xml);
            return envelope;
        }

        /// <summary>The VAT of an invoice: its VAT sums in the invoice currency (P_14_*).</summary>
        private static decimal VatTotal(Entity.Faktura.FA3.FA fa) => fa == null ? 0 : typeof(Entity.Faktura.FA3.FA).GetProperties()
            .Where(p => p.Name.StartsWith("SumaVAT") && !p.Name.EndsWith("PLN"))
            .Select(p => p.GetValue(fa)).OfType<decimal>().Sum();

        public Task<Result<SessionInvoice>> GetSessionInvoiceStatusAsync(string sessionReferenceNumber, string invoiceReferenceNumber)
            => Call(() =>
            {
                var stored = server.SessionInvoice(server.Context(CurrentAccessToken?.Token), sessionReferenceNumber, invoiceReferenceNumber);
                return Task.FromResult(new SessionInvoice
                {
                    KsefNumber = stored.KsefNumber,
                    InvoiceHash = stored.Hash,
                    Status = stored.Status
                });
            });

        public Task<Result<Potwierdzenie>> GetDocumentUpoByKsefNumberAsync(string sessionReferenceNumber, string ksefNumber)
            => Call(() =>
            {
                var upo = server.Upo(server.Context(CurrentAccessToken?.Token), sessionReferenceNumber, ksefNumber);
                var xml = new StringWriter();
                new XmlSerializer(typeof(Potwierdzenie)).Serialize(xml, upo);
                Store(StoreableFileType.UPO, $"UPO-{ksefNumber}.xml", xml.ToString());
                return Task.FromResult(upo);
            });

        /// <summary>Downloads an invoice by its KSeF number; the two optional arguments are not used here.</summary>
        public Task<Result<InvoiceEnvelope>> GetInvoiceAsync(string ksefNumber, string invoiceNumber, string sessionReferenceNumber)
            => Call(() =>
            {
                var stored = server.Invoice(server.Context(CurrentAccessToken?.Token), ksefNumber);
                return Task.FromResult(new InvoiceEnvelope { Entity = Deserialize(stored.Xml), Xml = stored.Xml, Html = TransformInvoiceXMLToHTML(stored.Xml) });
            });

        public Task<Result<QueryInvoiceMetadataResponse>> QueryInvoiceMetadataAsync(QueryInvoiceRequest request, SortOrder order = SortOrder.Asc, int pageOffset = 0, int pageSize = 10)
            => Call(() => Task.FromResult(server.Query(server.Context(CurrentAccessToken?.Token), request, order, pageOffset, pageSize)));

        /// <summary>The link printed on an invoice (QR code I): seller, issue date and the invoice's SHA-256.</summary>
        public string BuildInvoiceVerificationUrl(string nip, DateTime issueDate, string invoiceHash)
        {
            var host = parameters.ConnectionMode == ConnectionMode.Production ? "qr.ksef.mf.gov.pl"
                : parameters.ConnectionMode == ConnectionMode.Demo ? "qr-demo.ksef.mf.gov.pl" : "qr-test.ksef.mf.gov.pl";
            var hash = invoiceHash.TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return $"https://{host}/invoice/{nip}/{issueDate:dd-MM-yyyy}/{hash}";
        }

        /// <summary>
        /// Runs a call to the service: errors of the service become WebServiceError, errors of the
        /// component ComponentError. An expired access token is refreshed first when the
        /// parameters allow it.
        /// </summary>
        private async Task<Result<T>> Call<T>(Func<Task<T>> call, bool needsAccess = true)
        {
            var result = new Result<T>();
            try
            {
                if (needsAccess && parameters.AutoRefreshAccessToken && CurrentRefreshToken != null
                    && (CurrentAccessToken == null || CurrentAccessToken.ValidUntil <= DateTime.Now))
                {
                    CurrentAccessToken = server.Refresh(CurrentRefreshToken.Token).AccessToken;
                    result.WasAccessTokenRefreshed = true;
                }

                result.Value = await call();
            }
            catch (KsefServiceException e)
            {
                result.WebServiceError = new Error($"{e.Code}: {e.Message}");
            }
            catch (Exception e)
            {
                result.ComponentError = new Error(e.Message);
            }

            return result;
        }

        private void Store(StoreableFileType type, string name, string content)
        {
            if ((FilesToStore & type) == 0 || string.IsNullOrEmpty(parameters.ExchangeDirectory))
            {
                return;
            }

            Directory.CreateDirectory(parameters.ExchangeDirectory);
            File.WriteAllText(Path.Combine(parameters.ExchangeDirectory, string.Concat(name.Split(Path.GetInvalidFileNameChars()))), content, Encoding.UTF8);
        }

        private static byte[] Serialize(IFaktura invoice)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
                {
                    new XmlSerializer(invoice.GetType()).Serialize(writer, invoice);
                }
                return stream.ToArray();
            }
        }

        /// <summary>Reads invoice XML into the entity of its schema, told by the root's namespace.</summary>
        private static IFaktura Deserialize(string xml)
        {
            var root = XElement.Parse(xml);
            var type = root.Name.NamespaceName == Entity.Faktura.FA2.Faktura.Namespace ? typeof(Entity.Faktura.FA2.Faktura) : typeof(Entity.Faktura.FA3.Faktura);
            using (var reader = new StringReader(xml))
            {
                return (IFaktura)new XmlSerializer(type).Deserialize(reader);
            }
        }

        /// <summary>Checks the invoice against the schema of its entity; throws with every violation.</summary>
        public static void ValidateWithXSD(IFaktura invoice)
        {
            var errors = SchemaErrors(invoice);
            if (errors.Count > 0)
            {
                throw new SchemaValidationException(errors);
            }
        }

        private static List<ValidationError> SchemaErrors(IFaktura invoice)
        {
            var errors = new List<ValidationError>();
            var schemas = new XmlSchemas();
            var exporter = new XmlSchemaExporter(schemas);
            exporter.ExportTypeMapping(new XmlReflectionImporter().ImportTypeMapping(invoice.GetType()));
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            foreach (XmlSchema schema in schemas)
            {
                settings.Schemas.Add(schema);
            }

            settings.ValidationEventHandler += (sender, e) => errors.Add(new ValidationError { Message = e.Message, LineNumber = e.Exception?.LineNumber ?? 0, LinePosition = e.Exception?.LinePosition ?? 0 });
            using (var reader = XmlReader.Create(new MemoryStream(Serialize(invoice)), settings))
            {
                while (reader.Read())
                {
                }
            }

            // Elements the schema requires and the entity model leaves optional.
            var fa = (invoice as Entity.Faktura.FA3.Faktura)?.Fa ?? (invoice as Entity.Faktura.FA2.Faktura)?.Fa;
            void Require(bool present, string element)
            {
                if (!present)
                {
                    errors.Add(new ValidationError { Message = $"The required element '{element}' is missing." });
                }
            }

            Require(invoice.Naglowek != null, "Naglowek");
            Require(!string.IsNullOrEmpty(invoice.Podmiot1?.DaneIdentyfikacyjne?.NIP), "Podmiot1/DaneIdentyfikacyjne/NIP");
            Require(invoice.Podmiot2?.DaneIdentyfikacyjne != null, "Podmiot2/DaneIdentyfikacyjne");
            Require(fa != null, "Fa");
            Require(!string.IsNullOrEmpty(fa?.NumerFaktury), "Fa/P_2");
            return errors;
        }

        /// <summary>An HTML view of invoice XML: each element a row, nested parts as nested tables.</summary>
        public static string TransformInvoiceXMLToHTML(string invoiceXml)
        {
            string Render(XElement element) => element.HasElements
                ? "<table>" + string.Concat(element.Elements().Select(e => $"<tr><th>{WebUtility.HtmlEncode(e.Name.LocalName)}</th><td>{Render(e)}</td></tr>")) + "</table>"
                : WebUtility.HtmlEncode(element.Value);

            var root = XElement.Parse(invoiceXml);
            return $"<html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(root.Name.LocalName)}</title></head><body>{Render(root)}</body></html>";
        }
    }
}
