/*
 * Sends warehouse-and-sales invoices to KSeF, validates them against the KSeF schema, and fetches
 * their status and UPO confirmation. One KSeF client holder is shared by every method and is
 * created lazily on first use. Each send opens an online session, sends the invoice, tries to read
 * its status once, stores the reference numbers and any status in the database, and then closes
 * the session. GetUpo works from the reference numbers stored by an earlier send and records
 * either the UPO data or the failure reported by KSeF.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using KSeFClientProvider;
using KSeFConfigurationProvision;
using KSeFConnection;
using KSeFConnector;
using KSeFConnector.ApiKsef.Models.Sessions;
using KSeFConnector.Common;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura;
using Optima.Core.KSeF.Abstractions;
using Optima.Core.KSeF.Exports;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Exceptions;
using Optima.Core.KSeF.Exports.Mappers;
using Optima.Core.KSeF.Exports.Resources;

namespace KsefExport
{
    internal class KsefExportService : IKSeFExportService
    {
        /// <summary>
        /// The client is requested from the provider only when a method first awaits this value,
        /// and all later calls share that same task, so a failed creation is re-thrown on every
        /// await.
        /// </summary>
        private readonly Lazy<Task<KSeFClientHolder>> clientHolder;
        private readonly IKSeFInvoiceMapper<CDNHlmn.DokumentHaMag> invoiceMapper;
        private readonly IKSeFDbInvoiceHandler dbInvoiceHandler;
        private readonly IConfigurationProvider configurationProvider;

        public KsefExportService(IClientProvider clientProvider, IKSeFInvoiceMapper<CDNHlmn.DokumentHaMag> invoiceMapper, IKSeFDbInvoiceHandler dbInvoiceHandler, IConfigurationProvider configurationProvider)
        {
            this.invoiceMapper = invoiceMapper;
            this.dbInvoiceHandler = dbInvoiceHandler;
            this.configurationProvider = configurationProvider;
            clientHolder = new Lazy<Task<KSeFClientHolder>>(async () => await clientProvider.GetClient());
        }

        public async Task<KSeFInvoiceValidationDto> ValidateInvoiceWithKsefSchema(CDNHlmn.DokumentHaMag invoice)
        {
            // Validation only maps the invoice and checks it locally against the schema, without
            // awaiting the client holder or opening a session.
            IFaktura ksefInvoice = await invoiceMapper.MapKsefInvoice(invoice);
            try
            {
                Client.ValidateWithXSD(ksefInvoice);
            }
            catch (KSeFConnector.Exceptions.SchemaValidationException ex)
            {
                // Only schema validation errors become an invalid result; any other exception,
                // including one thrown by the mapper, reaches the caller.
                return new KSeFInvoiceValidationDto(false, ex.ValidationErrors, ex.Message);
            }

            return new KSeFInvoiceValidationDto(true);
        }

        public async Task<SendingEnvelope> SendInvoice(CDNHlmn.DokumentHaMag invoice)
        {
            // The session is opened before mapping, so a mapper exception leaves an open session
            // behind.
            var session = await clientHolder.Value;
            var sessionReferenceNumber = await OpenSessionAsync(session.Client());
            var value = await invoiceMapper.MapKsefInvoice(invoice);
            var response = await session.Client().SendInvoiceAsync(value);
            if (!response.IsSuccess)
            {
                throw new KSeFInvoiceResultException(
                    $"Could not send invoice to KSeF: {response.WebServiceError?.Message}\n{response.ComponentError?.Message}");
            }

            var ksefInvoiceMetadata = new KSeFInvoiceMetadata(invoice.ID, response.Value.ElementReferenceNumber, sessionReferenceNumber);
            SessionInvoice invoiceStatus = null;
            try
            {
                // A status failure is swallowed so that the database row still gets the element
                // and session reference numbers; GetUpo can later use them to fetch the status
                // again.
                invoiceStatus = await GetInvoiceStatus(ksefInvoiceMetadata);
            }
            catch (KSeFInvoiceResultException)
            {
                // The status may not be available yet; the reference numbers are still stored.
            }
            // When no status was read, an empty KSeF number and empty details are stored;
            // GetStatusDetails(null) returns an empty string.
            await dbInvoiceHandler.UpdateInvoiceStatus(ksefInvoiceMetadata, session.Configuration().ConnectionMode,
                invoiceStatus?.KsefNumber ?? string.Empty, GetStatusDetails(invoiceStatus));

            // Closing happens only after the database update, so a close failure throws even
            // though the invoice was sent and recorded.
            await CloseSessionAsync(session.Client(), sessionReferenceNumber);
            return response.Value;
        }

        public async Task<SendingEnvelope> SendInvoice(int invoiceId)
        {
            var session = await clientHolder.Value;
            var sessionReferenceNumber = await OpenSessionAsync(session.Client());
            var invoiceXmlArray = await dbInvoiceHandler.GetInvoiceXml(invoiceId);
            Result<SendingEnvelope> response;
            // XML already stored for the invoice is sent as it is; a null or zero-length array
            // falls back to mapping the invoice from the database by its id.
            if (invoiceXmlArray is { Length: > 0 })
            {
                response = await session.Client().SendInvoiceAsync(invoiceXmlArray, true);
            }
            else
            {
                var value = await dbInvoiceHandler.MapKsefInvoice(new DbInvoiceDto(invoiceId));
                response = await session.Client().SendInvoiceAsync(value);
            }
            if (!response.IsSuccess)
            {
                throw new KSeFInvoiceResultException(
                    $"Could not send invoice to KSeF: {response.WebServiceError?.Message}\n{response.ComponentError?.Message}");
            }

            var ksefInvoiceMetadata = new KSeFInvoiceMetadata(invoiceId, response.Value.ElementReferenceNumber, sessionReferenceNumber);
            SessionInvoice invoiceStatus = null;
            try
            {
                invoiceStatus = await GetInvoiceStatus(ksefInvoiceMetadata);
            }
            catch (KSeFInvoiceResultException)
            {
                // The status may not be available yet; the reference numbers are still stored.
            }
            await dbInvoiceHandler.UpdateInvoiceStatus(ksefInvoiceMetadata, session.Configuration().ConnectionMode,
                invoiceStatus?.KsefNumber ?? string.Empty, GetStatusDetails(invoiceStatus));

            await CloseSessionAsync(session.Client(), sessionReferenceNumber);
            return response.Value;
        }

        public async Task<SessionInvoice> GetInvoiceStatus(KSeFInvoiceMetadata ksefInvoiceMetadata)
        {
            var client = (await clientHolder.Value).Client();
            var response = await client.GetSessionInvoiceStatusAsync(ksefInvoiceMetadata.SessionReferenceNumber,
                ksefInvoiceMetadata.InvoiceReferenceNumber);
            if (!response.IsSuccess)
            {
                // The first non-null message wins, in this order: web service error, component
                // error, the status details joined with spaces, the status description, and
                // finally the resource text. An empty details list is treated like null and does
                // not count as a message.
                var webServiceError = response.WebServiceError?.Message
                                      ?? response.ComponentError?.Message
                                      ?? (response.Value?.Status?.Details?.Any() == true
                                          ? string.Join(" ", response.Value.Status.Details)
                                          : null)
                                      ?? response.Value?.Status?.Description
                                      ?? KsefExportUserMessageResources.InvoiceStatusFetchFailed;

                throw new KSeFInvoiceResultException(webServiceError);
            }

            return response.Value;
        }

        /// <summary>
        /// Fetch invoice UPO and modify invoice status to KSeF status.
        /// First, status check is performed; the UPO is fetched only when the invoice was stored in KSeF.
        /// </summary>
        public async Task<KSeFUpoDto> GetUpo(int invoiceId)
        {
            var client = await clientHolder.Value;
            var metadata = await dbInvoiceHandler.GetInvoiceKsefData(invoiceId);
            // The reference numbers are checked before any network call, because the status query
            // needs both the session number and the invoice number that the send stored.
            metadata.CheckReferenceNumbers();
            var invoiceStatus = await GetInvoiceStatus(metadata);

            // A status of 200 means KSeF has stored the invoice; only in that case is the UPO
            // requested, using the KSeF number from the status.
            if ((int)invoiceStatus.Status.StatusEnum == 200)
            {
                //operation successful
                var responseUpo =
                    await client.Client().GetDocumentUpoByKsefNumberAsync(metadata.SessionReferenceNumber,
                        invoiceStatus.KsefNumber);

                if (responseUpo.IsSuccess)
                {
                    // The last element of the UPO document array is taken as this invoice's
                    // confirmation; an empty array would throw here.
                    var potwierdzenie = responseUpo.Value.Dokument[responseUpo.Value.Dokument.Length - 1];

                    // Besides the KSeF number and dates, the stored data includes a verification
                    // link built from the seller's tax number, the issue date and the invoice hash
                    // returned by the status call.
                    await dbInvoiceHandler.UpdateInvoiceStatusAfterUpo(new InvoiceUpoStatusUpdateDto()
                    {
                        InvoiceId = metadata.InvoiceId,
                        KsefNumber = potwierdzenie.NumerKSeFDokumentu,
                        KsefStatus = GetStatusDetails(invoiceStatus),
                        InvoiceRefNumber = metadata.InvoiceReferenceNumber,
                        InvoiceSessionRefNumber = metadata.SessionReferenceNumber,
                        VerificationLink = client.Client().BuildInvoiceVerificationUrl(potwierdzenie.NipSprzedawcy,
                            potwierdzenie.DataWystawieniaFaktury, invoiceStatus.InvoiceHash),
                        InvoiceIssueDate = potwierdzenie.DataPrzeslaniaDokumentu,
                        InvoiceAdmissionDate = potwierdzenie.DataNadaniaNumeruKSeF,
                        ConnectionMode = client.Configuration().ConnectionMode
                    });
                }

                // This result is returned whether or not the UPO request succeeded; the database
                // is updated only when it did.
                return new KSeFUpoDto(responseUpo.Value, invoiceStatus.Status);
            }

            // Any code other than 200 up to 400 is stored as an ordinary status update, and codes
            // above 400 are stored as a failure. For example, code 150 goes to UpdateInvoiceStatus
            // and code 440 goes to UpdateInvoiceStatusAfterFailedUpo.
            if (invoiceStatus.Status.Code <= 400)
            {
                await dbInvoiceHandler.UpdateInvoiceStatus(metadata, client.Configuration().ConnectionMode,
                    invoiceStatus.KsefNumber ?? string.Empty, GetStatusDetails(invoiceStatus));
            }
            else
            {
                //invoice processing error
                await dbInvoiceHandler.UpdateInvoiceStatusAfterFailedUpo(invoiceId, GetStatusDetails(invoiceStatus));
            }
            return new KSeFUpoDto(null, invoiceStatus.Status);
        }

        /// <summary>
        /// Builds the status text saved in the database. For example, details ["a", "b"] give "a
        /// b". With no details, the description is used, and an empty string replaces null.
        /// </summary>
        private static string GetStatusDetails(SessionInvoice invoiceStatus)
        {
            if (invoiceStatus is null)
            {
                return string.Empty;
            }

            var details = invoiceStatus.Status?.Details;
            if (details is not null && details.Any())
            {
                return string.Join(" ", details);
            }

            return invoiceStatus.Status?.Description ?? string.Empty;
        }

        private async Task<string> OpenSessionAsync(Client client)
        {
            // The session is always opened for the FA3 schema; its reference number is what the
            // status and UPO calls later need.
            var session = await client.OpenOnlineSessionAsync(InvoiceSchema.FA3);
            if (!session.IsSuccess)
            {
                // Uses the same message fallback as the status call, but ends in a fixed English
                // text instead of a resource string.
                var webServiceError = session.WebServiceError?.Message
                                      ?? session.ComponentError?.Message
                                      ?? "Failed to open online invoice session.";
                throw new OnlineInvoiceSessionOpenException(webServiceError);
            }

            return session.Value.ReferenceNumber;
        }
    
        private async Task CloseSessionAsync(Client client, string sessionRefNumber)
        {
            // A failed close raises its own exception type, so callers can tell it apart from a
            // failed send or a failed session open.
            var sessionCloseResponse = await client.CloseOnlineSessionAsync(sessionRefNumber);
            if (!sessionCloseResponse.IsSuccess)
            {
                var webServiceError = sessionCloseResponse.WebServiceError?.Message
                                      ?? sessionCloseResponse.ComponentError?.Message
                                      ?? "Failed to close online invoice session.";
                throw new OnlineInvoiceSessionCloseException(webServiceError);
            }
        }
    }
}
