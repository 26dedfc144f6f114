/*
 * Decides whether a document may be sent to KSeF and returns either an Ok OptimaResult or a
 * failure carrying a single error message. The ID-based CanSendDocument leaves all checks to the
 * CDN.KontrolaFakturKSeF procedure and maps its status code to a message. The overload that takes
 * a loaded DokumentHaMag first runs field checks in memory. It then queries the company database
 * for linked advance, original or corrected documents that have a KSeF reference number but no
 * KSeF number yet. Every check returns on its first failure, so the order of the checks decides
 * which message the user sees.
 */
using CDNHlmn;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Optima.Base;
using Optima.Core.Abstractions;
using Optima.Core.Common;
using Optima.Core.KSeF.Abstractions;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Resources;
using Optima.Results;
using Optima.Results.Messages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Optima.Core.KSeF.Exports
{
	public class HaMagExportService : IHaMagExportService
	{
		private readonly IOptimaConfiguration _optimaConfiguration;
		private readonly IOptimaApplication _optimaApp;
		private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

		/// <summary>
		/// Maps the procedure's nonzero status codes to message templates, where 6 and 7 share one
		/// template; each template is formatted with the KSeF number returned by the procedure as
		/// its first argument.
		/// </summary>
		private static readonly Dictionary<int, string> ValidationErrorMessages = new Dictionary<int, string>
		{
			{ 1, KsefExportCheckDocument.ParameterDoNotSendToKSeF },
			{ 2, KsefExportCheckDocument.ParameterIssuedInTheEmergencyMode },
			{ 3, KsefExportCheckDocument.InvoiceIsCanceled },
			{ 4, KsefExportCheckDocument.InvoiceIsAnOriginalDocument },
			{ 5, KsefExportCheckDocument.InvoiceIsDraft },
			{ 6, KsefExportCheckDocument.InvoiceAlreadyBeenSentToKSeF },
			{ 7, KsefExportCheckDocument.InvoiceAlreadyBeenSentToKSeF },
			{ 8, KsefExportCheckDocument.UPOForSourceDocumentNotCollected },
			{ 9, KsefExportCheckDocument.NotSupportedCorectionType },
			{ 10, KsefExportCheckDocument.SourceDocumentForCorrectionNotSent },
			{ 11, KsefExportCheckDocument.IssuedBeforeTheDateOfActivationKSeF },
			{ 12, KsefExportCheckDocument.UPOForAdvanceDocumentNotCollected },
			{ 13, KsefExportCheckDocument.ParameterOutsideTheSystem },
			{ 14, KsefExportCheckDocument.DocumentSentByEDIKSeF }
		};

		/// <summary>
		/// Each public call opens its own company connection from the factory and disposes it
		/// before returning, so the service keeps no connection between calls.
		/// </summary>
		public HaMagExportService(
			IOptimaDbConnectionFactory dbConnectionFactory,
			IOptimaConfiguration optimaConfiguration,
			IOptimaApplication optimaApp)
		{
			_dbConnectionFactory = dbConnectionFactory;
			_optimaConfiguration = optimaConfiguration;
			_optimaApp = optimaApp;
		}

		public async Task<OptimaResult> CanSendDocument(
			int invoiceId,
			KsefCheckDocumentOptions options = KsefCheckDocumentOptions.Default)
		{
			using var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection();

			// Dapper fills the tuple from the result columns by position; if the procedure returns
			// no row, the default tuple has a null status and the method falls through to Ok.
			var validationResult = await companyDbConnection.QueryFirstOrDefaultAsync<(int? status, string nrKsef)>(
				"exec CDN.KontrolaFakturKSeF @Invoiceid",
				new { Invoiceid = invoiceId });

			// A null or 0 status means the procedure raised no objection.
			if (validationResult.status.HasValue && validationResult.status != 0)
			{
				if (ValidationErrorMessages.TryGetValue(validationResult.status.Value, out var messageTemplate))
				{
					// IgnoreDraft suppresses only status 5; any other known code still fails under
					// that option.
					if (options == KsefCheckDocumentOptions.IgnoreDraft && validationResult.status.Value == 5)
					{
						return OptimaResult.Ok();
					}

					return OptimaResult.Fail(new ErrorDto(string.Format(messageTemplate, validationResult.nrKsef)));
				}

				// For a code missing from the table, the message receives both the KSeF number and
				// the raw status, so a new code still produces a readable failure.
				return OptimaResult.Fail(new ErrorDto(string.Format(KsefExportCheckDocument.UnknownValidationMessage, validationResult.nrKsef, validationResult.status)));
			}

			return OptimaResult.Ok();
		}

		public async Task<OptimaResult> CanSendDocument(DokumentHaMag invoice, KsefCheckDocumentOptions options = KsefCheckDocumentOptions.Default)
		{
			// The field checks run before a connection is opened, so documents rejected on their
			// own fields cost no database round trip.
			var eligibilityCheck = IsDocumentEligibleForKsef(invoice, options);
			if (eligibilityCheck.IsFail)
			{
				return eligibilityCheck;
			}

			using var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection();

			if (!await IsAdvanceInvoiceSentToKSeFAsync(companyDbConnection, invoice))
			{
				return OptimaResult.Fail(new ErrorDto(string.Format(KsefExportCheckDocument.UPOForAdvanceDocumentNotCollected, invoice.NumerPelny)));
			}

			if (!await IsOriginalInvoiceSentToKSeFAsync(companyDbConnection, invoice))
			{
				return OptimaResult.Fail(new ErrorDto(string.Format(KsefExportCheckDocument.UPOForSourceDocumentNotCollected, invoice.NumerPelny)));
			}

			if (!await IsRelatedInvoiceSentToKSeFAsync(companyDbConnection, invoice))
			{
				return OptimaResult.Fail(new ErrorDto(string.Format(KsefExportCheckDocument.UPOForSourceDocumentNotCollected, invoice.NumerPelny)));
			}
			return OptimaResult.Ok();
		}

		public OptimaResult IsDocumentEligibleForKsef(DokumentHaMag invoice, KsefCheckDocumentOptions options = KsefCheckDocumentOptions.Default)
		{
			// A positive Bufor is treated as a draft and may be skipped with IgnoreDraft, but the
			// negative case below fails whatever option is passed.
			if (options != KsefCheckDocumentOptions.IgnoreDraft && invoice.Bufor > 0)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.InvoiceIsDraft));
			}

			if (invoice.Bufor < 0)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.InvoiceIsCanceled));
			}

			if (invoice.Rodzaj == 302100)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.InvoiceIsAnOriginalDocument));
			}

			if (invoice.Korekta == 7)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.NotSupportedCorectionType));
			}

			if (invoice.NieWysylajDokumentuDoKSeF != 0)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.ParameterDoNotSendToKSeF));
			}

			if (invoice.KSeFTrybAwaryjny != 0)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.ParameterIssuedInTheEmergencyMode));
			}

			if (invoice.KSeFStatusId == 6)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.ParameterOutsideTheSystem));
			}

			if (invoice.TypDokumentu != 302)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.IncorrectDocumentType));
			}

			if (invoice.DalnerixEDIKSeF != 0)
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.DocumentSentByEDIKSeF));
			}

			// The helper returns true when the issue date is on or after the configured activation
			// date, so documents issued earlier are rejected here; documents are also rejected
			// when the setting is missing or cannot be parsed.
			if (!IsInvoiceIssuedBeforeKSeFActivationDate(invoice))
			{
				return OptimaResult.Fail(new ErrorDto(KsefExportCheckDocument.IssuedBeforeTheDateOfActivationKSeF));
			}

			return OptimaResult.Ok();
		}

		private bool IsInvoiceIssuedBeforeKSeFActivationDate(DokumentHaMag invoice)
		{
			var ksefActivationDateString = _optimaConfiguration.GetValueOrDefault<string>("DataAktywacjiWymianuDanychZKSeF");
			// A value holding only a date parses as midnight, so any issue time on the activation
			// day itself still passes the >= comparison.
			string[] formats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss" };

			if (DateTime.TryParseExact(ksefActivationDateString, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var ksefActivationDate))
			{
				return invoice.DataWys >= ksefActivationDate;
			}

			// Returning false makes IsDocumentEligibleForKsef reject every document while the
			// setting is absent or in another format.
			return false;
		}

		private async Task<bool> IsAdvanceInvoiceSentToKSeFAsync(IDbConnection companyDbConnection, DokumentHaMag invoice)
		{
			// Returns 1 when an advance invoice linked with TrZ_Uwzgledniac = 1 already has a
			// reference number but still has an empty KSeF number.
			var result = await companyDbConnection.QueryFirstOrDefaultAsync<int>(
				@"if exists(SELECT TrZ_NumerPelny, TrN_NrKSeF from CDN.TraFakZaliczkowe
                join cdn.TraNag on TrN_TrNID = TrZ_FZID
                where TrZ_Uwzgledniac = 1 and TrZ_TrNID = @invoiceId
                and LEN(isnull(TrN_KSeFReferenceNumber,''))>0
                and isnull(TrN_NrKSeF,'') = '') 
                select 1
                else 
                select 0"
		, new { invoiceId = invoice.ID });

			// Inverts the flag so that true means no linked advance invoice is still waiting for
			// its KSeF number.
			return result == 1 ? false : true;
		}

		private async Task<bool> IsOriginalInvoiceSentToKSeFAsync(IDbConnection companyDbConnection, DokumentHaMag invoice)
		{
			// Only advance-invoice value corrections depend on the document referenced by ZwrID;
			// every other kind passes.
			if (invoice.Rodzaj != (int)DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection)
				return true;

			var originalInvoiceId = invoice.ZwrID;
			// Like the advance check, the referenced document counts as pending only if its issue
			// date is not before the date stored in cdn.firma row 3192. A stored '0' becomes
			// 1900-01-01, which in effect removes the date limit. A result of 1 therefore gives
			// false.
			return  await  companyDbConnection.QueryFirstOrDefaultAsync<int>(
				@"if exists (SELECT TrN_NrKSeF FROM CDN.TraNag 
                    WHERE LEN(isnull(TrN_KSeFReferenceNumber, '')) > 0 and isnull(TrN_NrKSeF,'') = '' 
                    and TrN_DataWys >= (select convert(datetime, case when fir_wartosc = '0' then '1900-01-01' else fir_wartosc end,120) from cdn.firma where fir_numer = 3192) 
                    and TrN_TrNId = @originalInvoiceId ) 
                    select 1 
                    else 
                    select 0"
, new { originalInvoiceId }) == 1  ? false : true;
		}

		private async Task<bool> IsRelatedInvoiceSentToKSeFAsync(IDbConnection companyDbConnection, DokumentHaMag invoice)
		{
			// Korekta 6 checks every related document by its FaID. A null Relacje collection
			// becomes an empty list, which counts as not pending and passes.
			if (invoice.Korekta == 6)
			{
				var relationIds = invoice.Relacje?
					.Cast<RelacjaHaMag>()
					.Where(r => r != null)
					.Select(r => r.FaID)
					.ToList() ?? new List<int>();
				return await IsAnyDocumentPendingKsefOrThrowAsync(companyDbConnection, relationIds) ? false : true;
			}
			else if (invoice.Korekta != 0)
			{
				return await IsAnyDocumentPendingKsefOrThrowAsync(companyDbConnection, new List<int> { invoice.ZwrID }) ? false : true;
			}

			// Korekta 0 has no source document to wait for.
			return true;
		}

		/// <summary>
		/// Returns true when at least one of the given IDs has a reference number but an empty KSeF
		/// number; callers negate the result.
		/// </summary>
		private async Task<bool> IsAnyDocumentPendingKsefOrThrowAsync(
			IDbConnection connection,
			List<int> invoiceIds)
		{
			// An empty list returns false without querying, so documents with no relations pass
			// the check.
			if (!invoiceIds.Any())
			{
				return false;
			}

			// A document counts as pending when it has a KSeF reference number but no KSeF number
			// (null or empty). Dapper expands the list into the IN clause.
			var validationResult = await connection.QueryFirstOrDefaultAsync<int>(@"
            SELECT CASE WHEN EXISTS (
                SELECT 1
                FROM CDN.TraNag 
                WHERE ISNULL(TrN_NrKSeF, '') = '' 
                    AND LEN(ISNULL(TrN_KSeFReferenceNumber,'')) > 0 
                    AND TrN_TrNId IN @invoiceIds
            ) THEN 1 ELSE 0 END",
				new { invoiceIds });

			return validationResult != 0;
		}
	}
}
