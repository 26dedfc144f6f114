/*
 * Builds a KSeF FA(3) invoice object from an InvoiceDataSet loaded from the Optima database.
 * MapFromInvoiceDataSet records the company's system currency, creates a fresh set of sub-mappers
 * on each call, and fills the FA object section by section; several steps query the company
 * database through the connection factory. The invoice kind comes from SetRodzajFaktury and
 * HandleDefaultCase, which weigh document kind, correction type, advance collections and two
 * database counts. Step order matters because later steps overwrite fields set earlier, such as
 * DataDostawy. GetKsefVatRate and HasAnyAddressField are public static helpers that this class
 * does not call itself.
 */
using Dapper;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Faktura.FA3;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System;
using System.Data;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using FA = KSeFConnector.Entity.Faktura.FA3.FA;
using TStawkaPodatku = KSeFConnector.Entity.Enums.TStawkaPodatku;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;

public class InvoiceDataMapper
{
    private readonly IOptimaDbConnectionFactory _dbConnectionFactory;
    /// <summary>
    /// Holds the system currency of the document being mapped; each MapFromInvoiceDataSet call
    /// overwrites it, and GetMappedCurrency and SetRodzajFaktury read it.
    /// </summary>
    private string _systemCurrency;

    public InvoiceDataMapper(IOptimaDbConnectionFactory dbConnectionFactory)
    {
        // Stays empty until the first mapping call sets the real value.
        _systemCurrency = string.Empty;
        _dbConnectionFactory = dbConnectionFactory;
    }

    /// <summary>
    ///     Main entry point for converting a <see cref="InvoiceDataSet" /> data model
    ///     into the domain <see cref="FA" /> model (schema FA(3)).
    ///     Acts as a structural orchestrator delegating logic to specialized sub-mappers.
    /// </summary>
    /// <param name="invoiceData">Raw data model loaded from the Optima database.</param>
    /// <returns>Constructed <see cref="FA" /> instance.</returns>
    public async Task<FA> MapFromInvoiceDataSet(InvoiceDataSet invoiceData)
    {
        // Must be set before GetMappedCurrency and the currency-aware sub-mappers run, because
        // they fall back to or compare against this value.
        _systemCurrency = invoiceData.CompanyData.SystemCurrency;
        var paymentMapper = new PaymentMapper(_dbConnectionFactory, _systemCurrency);
        var cashAdvanceMapper = new CashAdvanceMapper(_dbConnectionFactory);
        var correctionMapper = new CorrectionMapper(_dbConnectionFactory);
        var orderMapper = new OrderMapper(_systemCurrency);
        var invoiceElementMapper = new InvoiceElementMapper(_systemCurrency);
        var annotationMapper = new AnnotationMapper(_dbConnectionFactory);
        var transactionMapper = new AdditionalValuesTransactionConditionsMapper();
        var vatSummaryMapper = new VatSummaryMapper();
        var documentMetadataMapper = new DocumentMetadataMapper(_dbConnectionFactory);

        var result = new FA();
        var documentHeaderModel = invoiceData.DocumentHeader;
        var exportType = documentHeaderModel.ExportTransactionType;
        // Falls back to the system currency when the header has no currency code, so the same
        // string drives KodWaluty, line mapping and the exchange-rate checks.
        var currency = GetMappedCurrency(documentHeaderModel);
        var documentVats = invoiceData.DocumentVat.ToList();
        var documentKind = (DocumentKind)documentHeaderModel.DocumentKind;
        var correctionType = (CorrectionType)documentHeaderModel.CorrectionType;

        SetCurrencyAndHeaderDetails(result, documentHeaderModel, currency);
        vatSummaryMapper.MapVatSummaries(result, documentVats, exportType);
        // The gross total is copied directly from the header in document currency rather than
        // summed from the VAT rows.
        result.SumaBrutto = documentHeaderModel.TotalGrossAmountInCurrency;

        // The net sum from VatSummaryMapper for these fixed arguments is computed once and handed
        // to the annotation mapper.
        var vatZeroNetSum = VatSummaryMapper.GetVatRateNetSum(documentVats, 0m, 0m, 4);

        result.Adnotacje = await annotationMapper.MapAnnotations(
            documentVats,
            invoiceData,
            result,
            documentHeaderModel,
            exportType,
            vatZeroNetSum);

        DocumentKsefAdditionalValuesRoot? ksefAdditionalValuesRoot = null;
        // Null, empty or whitespace-only JSON leaves the root null, and the transaction-condition
        // and description mappers receive null.
        if (!string.IsNullOrWhiteSpace(documentHeaderModel.KSeFAdditionalValues))
        {
            // Malformed JSON makes System.Text.Json throw a JsonException, which ends the whole
            // mapping; a literal "null" yields a null root.
            ksefAdditionalValuesRoot = System.Text.Json.JsonSerializer
                .Deserialize<DocumentKsefAdditionalValuesRoot>(documentHeaderModel.KSeFAdditionalValues);
        }

        result.WarunkiTransakcji = transactionMapper.MapTransactionConditions(ksefAdditionalValuesRoot);
        result.DodatkowyOpis = documentMetadataMapper.MapDescriptions(
            invoiceData,
            documentHeaderModel,
            ksefAdditionalValuesRoot);

        // Runs after the descriptions and before the correction and advance data, and may issue
        // its own database queries.
        await SetRodzajFaktury(result, invoiceData, documentHeaderModel, currency);

        result.NumerWZ = documentMetadataMapper.MapRelatedDocuments(documentHeaderModel);

        var (przyczynaKorekty, daneFaKorygowanej, okresFaKorygowanej) =
            await correctionMapper.MapCorrectionData(documentHeaderModel);
        // Correction fields are assigned only when the correction mapper returns something, so an
        // ordinary invoice keeps the FA defaults.
        if (!string.IsNullOrEmpty(przyczynaKorekty))
        {
            result.PrzyczynaKorekty = przyczynaKorekty;
        }

        if (daneFaKorygowanej != null)
        {
            result.DaneFaKorygowanej = daneFaKorygowanej;
        }

        if (!string.IsNullOrEmpty(okresFaKorygowanej))
        {
            result.OkresFaKorygowanej = okresFaKorygowanej;
        }

        // Both advance parts are optional; a null part leaves the matching FA property untouched.
        var (fakturaZaliczkowa, zaliczkaCzesciowa) =
            await cashAdvanceMapper.MapCashAdvances(invoiceData, documentHeaderModel);
        if (fakturaZaliczkowa != null)
        {
            result.FakturaZaliczkowa = fakturaZaliczkowa;
        }

        if (zaliczkaCzesciowa != null)
        {
            result.ZaliczkaCzesciowa = zaliczkaCzesciowa;
        }

        // Both JPK-derived flags are nullable outputs and are copied only when they hold a value.
        documentMetadataMapper.MapJpkCodes(invoiceData, out var fakturaPowiazanyNabywca, out var fakturaDoParagonu);

        if (fakturaPowiazanyNabywca.HasValue)
        {
            result.FakturaPowiazanyNabywca = fakturaPowiazanyNabywca.Value;
        }

        if (fakturaDoParagonu.HasValue)
        {
            result.FakturaDoParagonu = fakturaDoParagonu.Value;
        }

        result.FaWiersze =
            invoiceElementMapper.MapInvoiceElements(
                invoiceData,
                documentHeaderModel,
                currency,
                exportType,
                documentVats,
                documentKind,
                correctionType);

        // Unlike most steps, the payment mapper writes straight into result instead of returning a
        // value.
        await paymentMapper.MapPaymentInformation(result, invoiceData.DocumentPayments, documentHeaderModel);

        result.Zamowienie = orderMapper.MapOrderInformation(invoiceData, documentHeaderModel, currency);

        // Must stay last among the date steps, because it can clear the DataDostawy set by
        // SetCurrencyAndHeaderDetails.
        SetPeriods(result, invoiceData.DocumentHeader);

        return result;
    }

    /// <summary>
    ///     Checks whether any of the address fields are populated.
    /// </summary>
    /// <param name="address">The address record to validate.</param>
    /// <returns><c>true</c> if any address field is populated; otherwise <c>false</c>.</returns>
    public static bool HasAnyAddressField(Adres address) =>
        !string.IsNullOrEmpty(address.Wojewodztwo) ||
        !string.IsNullOrEmpty(address.Powiat) ||
        !string.IsNullOrEmpty(address.Gmina) ||
        !string.IsNullOrEmpty(address.Ulica) ||
        !string.IsNullOrEmpty(address.NrDomu) ||
        !string.IsNullOrEmpty(address.NrLokalu) ||
        !string.IsNullOrEmpty(address.Miejscowosc) ||
        !string.IsNullOrEmpty(address.KodPocztowy) ||
        !string.IsNullOrEmpty(address.Poczta);

    /// <summary>
    ///     Maps invoice VAT flag and optional KSeF VAT percentage value to KSeF enum.
    /// </summary>
    /// <param name="vatFlag">VAT status code.</param>
    /// <param name="vatRate">The actual VAT percentage rate to check against specific exceptions.</param>
    /// <param name="productType">The type of goods classifying business activity (e.g. services vs goods).</param>
    /// <param name="exportType">Optima export transaction type flag influencing the alternative rate enum.</param>
    /// <returns>Corresponding KSeF TStawkaPodatku.</returns>
    public static TStawkaPodatku GetKsefVatRate(
        int vatFlag,
        decimal vatRate,
        ProductType productType,
        ExportTransactionType exportType)
    {
        // Arms are checked top to bottom and the first match wins. Example: flag 2, rate 0.00 and
        // IntraCommunity skips the first zero-rate arm and yields WSTO_EE. Flag 2 with a rate not
        // listed, such as 12, throws ArgumentOutOfRangeException. Flag 4 for goods that are not a
        // zero-rate PurchaserIsTaxPayer case matches no flag-4 arm and falls through to Zwolniona,
        // as any unlisted flag does.
        return vatFlag switch
        {
            1 => TStawkaPodatku.Zwolniona,
            2 => vatRate switch
            {
                0.00m when exportType is ExportTransactionType.PurchaserIsTaxPayer or ExportTransactionType.National
                    => TStawkaPodatku.SprzedazZwolnionaZDostawWewnatrzwspolnotowych,
                0.00m when exportType
                    is ExportTransactionType.IntraCommunity
                        or ExportTransactionType.ThreeSidedIntraCommunity
                        or ExportTransactionType.IntraCommunityCustomerIsTaxpayer
                        or ExportTransactionType.OSSProcedure
                        or ExportTransactionType.SMEProcedure
                    => TStawkaPodatku.WSTO_EE,
                0.00m => TStawkaPodatku.WDT_ExportPoza_EU,
                3m => TStawkaPodatku.SW,
                4m => TStawkaPodatku.ZK,
                5m => TStawkaPodatku.PrzepisuOStawce5,
                7m => TStawkaPodatku.ProceduraMarzy,
                8m => TStawkaPodatku.Stawka8,
                22m => TStawkaPodatku.Stawka22,
                23m => TStawkaPodatku.Stawka23,
                _ => throw new ArgumentOutOfRangeException(nameof(vatRate),
                    $"VAT rate provided in invoice is not supported by KSeF."),
            },
            4 when vatRate == 0.00m && exportType is ExportTransactionType.PurchaserIsTaxPayer =>
                TStawkaPodatku.BrakStawki,
            4 when productType is ProductType.Service
                   && exportType is not ExportTransactionType.OutsideCountryTerritoryNPRate => TStawkaPodatku.NP,
            4 when productType is ProductType.Service
                   && exportType is ExportTransactionType.OutsideCountryTerritoryNPRate => TStawkaPodatku.NP_P2,
            _ => TStawkaPodatku.Zwolniona,
        };
    }

    private string GetMappedCurrency(Mappers.DbInvoiceMappers.Models.DocumentHeaderModel documentHeaderModel)
    {
        var currency = documentHeaderModel.CurrencyCode;
        if (string.IsNullOrEmpty(currency))
        {
            currency = _systemCurrency;
        }

        return currency;
    }

    private static void SetCurrencyAndHeaderDetails(
        FA result,
        Mappers.DbInvoiceMappers.Models.DocumentHeaderModel documentHeaderModel,
        string currency)
    {
        // An empty currency leaves KodWaluty unassigned.
        if (currency != string.Empty)
        {
            // If the code is not a TKodWaluty member name, TryParse returns false and kodWaluty is
            // default(TKodWaluty), which is still assigned.
            Enum.TryParse<TKodWaluty>(currency, out var kodWaluty);
            result.KodWaluty = kodWaluty;
        }

        result.DataWystawienia = documentHeaderModel.IssueDate;
        result.NumerFaktury = documentHeaderModel.FullDocumentNumber;
        // Sets the delivery date unconditionally; SetPeriods later replaces it with null when a
        // sale period is present.
        result.DataDostawy = documentHeaderModel.OperationDate;
    }

    private async Task SetRodzajFaktury(FA result, InvoiceDataSet invoiceData,
        Mappers.DbInvoiceMappers.Models.DocumentHeaderModel documentHeaderModel, string currency)
    {
        // One connection is opened for the whole method and passed to HandleDefaultCase, so both
        // paths share it and it is disposed when the method returns.
        using var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection();
        switch ((DocumentKind)documentHeaderModel.DocumentKind)
        {
            case DocumentKind.SalesInvoiceAdvanceInvoice:
                result.RodzajFaktury = TRodzajFaktury.ZAL;
                // The rate is set only for foreign-currency documents. It is numerator divided by
                // denominator, rounded to 6 places with decimal.Round's default to-even rule; for
                // example, 425.63 / 100 gives 4.2563.
                if (currency != _systemCurrency)
                {
                    result.KursWalutyZ = decimal.Round(
                        documentHeaderModel.ExchangeRateNumerator / documentHeaderModel.ExchangeRateDenominator,
                        6
                    );
                }

                break;
            case DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection:
                result.RodzajFaktury = TRodzajFaktury.KOR_ZAL;
                // Reads the gross currency total of the related document; if no row matches,
                // Dapper returns 0 for a decimal.
                var advanceInvoiceTotalAmount = await companyDbConnection.QueryFirstOrDefaultAsync<decimal>(
                    "select TrN_RazemBruttoWal from cdn.tranag where trn_trnid = @relatedDocumentId",
                    new
                    {
                        relatedDocumentId = documentHeaderModel.RelatedDocumentId,
                    });
                // Stored as the payment amount before the correction, whatever the currency.
                result.FaKorygowanaKwotaZaplatyPrzedKorekta = advanceInvoiceTotalAmount;

                if (currency != _systemCurrency)
                {
                    // Uses the same numerator/denominator rounding as the advance case, but fills
                    // the correction-rate field.
                    result.KursWalutyZK = decimal.Round(
                        documentHeaderModel.ExchangeRateNumerator / documentHeaderModel.ExchangeRateDenominator,
                        6
                    );
                }

                break;
            default:
                await HandleDefaultCase(result, invoiceData, documentHeaderModel, companyDbConnection);
                break;
        }
    }

    private static async Task HandleDefaultCase(FA result, InvoiceDataSet invoiceData,
        Mappers.DbInvoiceMappers.Models.DocumentHeaderModel documentHeaderModel, IDbConnection companyDbConnection)
    {
        // The && binds tighter than ||, so any cash advances alone make this a settlement invoice
        // regardless of correction type; the NoCorrection check applies only to the
        // settled-advances branch.
        if (invoiceData.DocumentCashAdvances is not null
            && invoiceData.DocumentCashAdvances.Any()
            || invoiceData.DocumentSettledCashAdvances is not null
            && invoiceData.DocumentSettledCashAdvances.Any()
            && (CorrectionType)documentHeaderModel.CorrectionType == CorrectionType.NoCorrection)
        {
            result.RodzajFaktury = TRodzajFaktury.ROZ;
            return;
        }

        // Only reached when the document is not a settlement. A value correction is always KOR,
        // with no database lookup.
        if ((CorrectionType)documentHeaderModel.CorrectionType == CorrectionType.ValueCorrection)
        {
            result.RodzajFaktury = TRodzajFaktury.KOR;
            return;
        }

        // Any other correction type whose numeric value is above NoCorrection takes the database
        // path and picks between KOR_ROZ and KOR.
        if ((CorrectionType)documentHeaderModel.CorrectionType > CorrectionType.NoCorrection)
        {
            // Counts the flagged advance-invoice rows linked to the related document; COUNT always
            // returns a row, so the result is 0 when none exist.
            var advanceNumberCount = await companyDbConnection.QueryFirstOrDefaultAsync<int>(
                "SELECT count(TrZ_NumerPelny) from CDN.TraFakZaliczkowe where TrZ_Uwzgledniac = 1 and TrZ_TrNID = @relatedDocumentId",
                new
                {
                    relatedDocumentId = documentHeaderModel.RelatedDocumentId,
                });

            result.RodzajFaktury = advanceNumberCount > 0
                ? TRodzajFaktury.KOR_ROZ
                : TRodzajFaktury.KOR;

            // Once advance invoices are found, KOR_ROZ is final and the bank query is skipped.
            if (result.RodzajFaktury != TRodzajFaktury.KOR)
                return;

            // Counts bank allocation rows for the related document that carry the advance flag. It
            // also applies the type filters as written and requires the bank entry date to be on
            // or before the operation date and in the same month number. Only the month is
            // compared, not the year.
            var advanceInvoiceNumberCount = await companyDbConnection.QueryFirstOrDefaultAsync<int>(
                @"select count(*) from CDN.BnkRozKwoty 
			join cdn.BnkZdarzenia on BRK_LDokID = BZd_BZdID 
    		join cdn.TraNag on BZd_DokumentID = TrN_TrNID 
    		join cdn.BnkZapisy on BRK_PDokID = BZp_BZpID 
            where BRK_LDokTyp = 1 
                and BRK_PDokTyp = 2 
                AND BZd_DokumentTyp = 1 
                AND BRK_Zaliczka = 1 
                AND BZp_DataDok <= TrN_DataOpe 
                AND MONTH(BZp_DataDok) = MONTH(TrN_DataOpe) 
            	AND TrN_TrNID = @relatedDocumentId",
                new
                {
                    relatedDocumentId = documentHeaderModel.RelatedDocumentId,
                });

            result.RodzajFaktury = advanceInvoiceNumberCount > 0
                ? TRodzajFaktury.KOR_ROZ
                : TRodzajFaktury.KOR;
            return;
        }

        // Reached only when there are no advances to settle and no correction, so the result is an
        // ordinary VAT invoice.
        result.RodzajFaktury = TRodzajFaktury.VAT;
    }

    private static void SetPeriods(FA result, Mappers.DbInvoiceMappers.Models.DocumentHeaderModel documentHeader)
    {
        // With neither bound set, OkresFa stays unset and DataDostawy is kept.
        if (!documentHeader.KSeFInvoicePeriodStart.HasValue && !documentHeader.KSeFInvoicePeriodEnd.HasValue) return;
        // A period is created even if only one bound is known, leaving the other date at its
        // default.
        var okres = new FAOkresFa();
        if (documentHeader.KSeFInvoicePeriodStart.HasValue)
        {
            okres.DataSprzedazyOd = documentHeader.KSeFInvoicePeriodStart.Value;
        }

        if (documentHeader.KSeFInvoicePeriodEnd.HasValue)
        {
            okres.DataSprzedazyDo = documentHeader.KSeFInvoicePeriodEnd.Value;
        }

        result.OkresFa = okres;
        // The sale period takes the place of the single delivery date, so DataDostawy is cleared
        // whenever either bound exists.
        result.DataDostawy = null;
    }
}
