/*
 * Builds a KSeF FA3 invoice (FA) from a DokumentHaMag document. It combines values read from the
 * document object with queries against the company database. MapInvoiceData is the only public
 * method. It turns the document's VAT elements into DocumentVatModel rows once and hands that list
 * to the VAT summary, line and annotation steps. When Korekta is 6, the line, payment, order and
 * advance sections are skipped, and only correction data, the gross total and annotations are
 * filled. Each top-level method that runs SQL opens its own company connection from the factory
 * and disposes it before returning. No state is kept between calls apart from the two injected
 * fields.
 */
using CDNBase;
using CDNDeklaracje;
using CDNHeal;
using CDNHlmn;
using CDNSrtb;
using CDNTwrb1;
using CDNWypb;
using Dapper;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Faktura.FA3;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers;
using OP_KASBOLib;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Exports.Mappers.DocumentHaMagInvoiceMappers;

public class ComInvoiceDataMapper
{
    /// <summary>
    /// Company settings. SystemCurrency is read from here: it is the fallback for a missing
    /// document or payment currency, and the test that decides whether line and order exchange
    /// rates are written.
    /// </summary>
    private readonly CompanyDataModel _companyData;
    /// <summary>
    /// Creates a new company connection for each database step. Helper methods that receive a
    /// connection must not dispose it; the caller's using block owns it.
    /// </summary>
    private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

    public ComInvoiceDataMapper(CompanyDataModel companyData, IOptimaDbConnectionFactory dbConnectionFactory)
    {
        _companyData = companyData;
        _dbConnectionFactory = dbConnectionFactory;
    }

    /// <summary>
    /// Fills the FA object in a fixed order. The header comes first, then the invoice kind, then
    /// (unless Korekta is 6) summaries, referenced numbers, descriptions, advances, tags, lines,
    /// payment, order and period. Correction data, the gross total and annotations come last. Any
    /// failing query, JSON parse or enum parse throws out of this method, and no partial FA is
    /// returned.
    /// </summary>
    public async Task<KSeFConnector.Entity.Faktura.FA3.FA> MapInvoiceData(DokumentHaMag inputInvoice)
    {
        // An empty or null WalutaSymbol falls back to the company's system currency. This way the
        // parse below always receives some symbol.
        string currencySymbol = string.IsNullOrEmpty(inputInvoice.WalutaSymbol) ? _companyData.SystemCurrency : inputInvoice.WalutaSymbol;
        var documentKind = (DocumentKind)inputInvoice.Rodzaj;
        var correctionType = (CorrectionType)inputInvoice.Korekta;

        KSeFConnector.Entity.Faktura.FA3.FA result = new KSeFConnector.Entity.Faktura.FA3.FA();
        // The parse is case-insensitive. A symbol that is not a TKodWaluty name throws
        // ArgumentException, which aborts the whole mapping.
        result.KodWaluty = (TKodWaluty)Enum.Parse(typeof(TKodWaluty), currencySymbol, true);
        result.DataWystawienia = inputInvoice.DataWys;
        result.NumerFaktury = inputInvoice.NumerPelny;
        result.DataDostawy = inputInvoice.DataSprzedazy;

        // Decided before any section is built. It only reads Rodzaj, Korekta, Zaliczki and
        // FakturyZaliczkowe, plus database rows for corrections.
        result.RodzajFaktury = await DeterminateInvoiceType(inputInvoice);

        // Cast throws InvalidCastException if any VAT element is not an IElementTraVat.
        IEnumerable<IElementTraVat> vatElements = inputInvoice.VatElementy.Cast<IElementTraVat>();
        // Amounts are rounded to two decimals with Decimal.Round's default to-even rule: 2.345
        // becomes 2.34 and 2.355 becomes 2.36. The raw rate, flag and record type are kept,
        // because later filters select rows by rate, flag and Typ.
        List<DocumentVatModel> documentVat = vatElements.Select(x => new DocumentVatModel
        {
            VatRate = x.Stawka,
            VatRateFlag = x.Flaga,
            NetAmountInCurrency = Decimal.Round(x.NettoWal, 2),
            VatAmountPln = Decimal.Round(x.VAT, 2),
            VatAmountInCurrency = Decimal.Round(x.VatWal, 2),
            RecordType = x.Typ
        }).ToList();

        // Documents with Korekta 6 skip this whole block. For them FA carries no VAT summary,
        // lines, payment, order, advance or period data, only what is set after the block.
        if (inputInvoice.Korekta != 6)
        {
            VatSummaryMapper vatSummaryMapper = new VatSummaryMapper();
            vatSummaryMapper.MapVatSummaries(result, documentVat, (ExportTransactionType)inputInvoice.Export);

            result.NumerWZ = ReferencedDocumentNumber(inputInvoice);

            // Stays null when KSeFWartosci is empty or whitespace. The condition and description
            // mappers below then receive null.
            DocumentKsefAdditionalValuesRoot attributeKsef = null;
            if (!string.IsNullOrWhiteSpace(inputInvoice.KSeFWartosci))
            {
                // Invalid JSON throws JsonException here.
                attributeKsef = JsonSerializer.Deserialize<DocumentKsefAdditionalValuesRoot>(inputInvoice.KSeFWartosci);
            }

            AdditionalValuesTransactionConditionsMapper additionalValuesTransactionConditionsMapper = new AdditionalValuesTransactionConditionsMapper();
            result.WarunkiTransakcji = additionalValuesTransactionConditionsMapper.MapTransactionConditions(attributeKsef);
            result.DodatkowyOpis = AdditonalDescription(inputInvoice, attributeKsef);

            // GetCashAdvanceInfo always returns two arrays, possibly empty. Both checks below
            // therefore pass, and an empty array can be assigned.
            var (zaliczkaInfo, ZaliczkaCzesciowa) = await GetCashAdvanceInfo(inputInvoice);
            if (zaliczkaInfo != null)
            {
                result.FakturaZaliczkowa = zaliczkaInfo;
            }

            if (ZaliczkaCzesciowa != null)
            {
                result.ZaliczkaCzesciowa = ZaliczkaCzesciowa; 
            }

            await AdvancementTags(inputInvoice, result);
            // Runs after the VAT list is built, because each line's value is scaled by the
            // per-rate sums in documentVat. Returns null for advance invoice kinds and collective
            // corrections.
            result.FaWiersze = await PrepareFaWierszeSection(inputInvoice, documentVat, documentKind, correctionType);
            await PaymentInformation(inputInvoice, result);
            await AssignOrderInfo(inputInvoice, result);
 
            // Runs after the header dates are set. When a sales period exists it sets OkresFa and
            // clears the DataDostawy assigned above.
            CorrectionRelatedInformation(result, inputInvoice);
        }

        // Evaluated for every document, Korekta 6 included. Null parts leave the matching FA
        // fields unset.
        var (correctionReason, correctedInvoice, correctionPeriod) = await MapCorrection(inputInvoice);

        if(!string.IsNullOrEmpty(correctionReason))
        {
            result.PrzyczynaKorekty = correctionReason;
        }

        if(correctedInvoice != null)
        {
            result.DaneFaKorygowanej = correctedInvoice;
        }

        if(!string.IsNullOrEmpty(correctionPeriod))
        {
            result.OkresFaKorygowanej = correctionPeriod;
        }

        // Taken from the document's currency gross total, rounded to two decimals. It is not
        // summed from the mapped lines.
        result.SumaBrutto = Decimal.Round(inputInvoice.RazemBruttoWal, 2);
        // Runs after the VAT summary mapping, so in the margin branch the nulling of
        // SumaNettoInna, SumaNettoRS and SumaNettoOOKraj overrides values set earlier.
        result.Adnotacje = InvoiceNotes(inputInvoice, documentVat, result);

        return result;
    }

    /// <summary>
    /// Returns three nulls when Korekta is zero or negative. Otherwise it reads the correction
    /// reason from KorektaZTytulu and the period text from a database scalar function. It also
    /// reads the number, issue date and KSeF number of the corrected document(s): one per relation
    /// when Korekta is 6, or the single ZwrID document otherwise.
    /// </summary>
    private async Task<(string? CorrectionReason, FADaneFaKorygowanej[]? CorrectedInvoices, string? CorrectionPeriodFull)> MapCorrection(DokumentHaMag inputInvoice)
    {
        if (inputInvoice.Korekta <= 0)
        {
            return (null, null, null);
        }

        List<FADaneFaKorygowanej> correctedInvoices = new List<FADaneFaKorygowanej>();
        string? correctionPeriodFull = null;
        string correctionReason = inputInvoice.KorektaZTytulu;

        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            // An empty or null result leaves the period null, so OkresFaKorygowanej is not set.
            string correctionPeriod = await companyDbConnection.ExecuteScalarAsync<string>(
                @" select [CDN].[TrNDatyKorektJPK] (@transactionId)",
                new { transactionId = inputInvoice.ID }
            );

            if (!string.IsNullOrEmpty(correctionPeriod))
            {
                correctionPeriodFull = correctionPeriod;
            }

            if (inputInvoice.Korekta == 6)
            {
                // Collects FaID from each non-null relation; a null Relacje collection gives an
                // empty list. Duplicate FaID values are queried and added once each time they
                // appear.
                var relationIds = inputInvoice.Relacje?.Cast<RelacjaHaMag>()
                    .Where(r => r != null)
                    .Select(r => r.FaID)
                    .ToList() ?? new List<int>();
                if (!relationIds.Any())
                {
                    // With no relations the corrected-invoice part is null rather than an empty
                    // array, so DaneFaKorygowanej stays unset.
                    return (correctionReason, null, correctionPeriodFull);
                }
                foreach (var relationId in relationIds)
                {
                    // One query per related document, on the same open connection.
                    var relatedCorrectedInvoices = await companyDbConnection.QueryAsync<DocumentCorrectionInfoModel>(
                        @"select 
                FAORG.TrN_NumerPelny as FullDocumentNumber,
                FAORG.TrN_DataWys as IssueDate, 
                FAORG.TrN_NrKSeF as KSeFNumber
			from cdn.tranag FAORG 
			where FAORG.trn_trnid = @invoiceId",
                        new
                        {
                            invoiceId = relationId
                        }
                    );

                    var correctedInvoicesForRelation = relatedCorrectedInvoices.ToList();
                    AddCorrectedInvoicesToList(correctedInvoicesForRelation, correctedInvoices);
                }
            }
            else
            {
                // Any other positive Korekta uses ZwrID. If that id matches no row, the returned
                // array is empty but not null.
                var correctedInvoice = await companyDbConnection.QueryAsync<DocumentCorrectionInfoModel>(
                    @"select 
                FAORG.TrN_NumerPelny as FullDocumentNumber,
                FAORG.TrN_DataWys as IssueDate, 
                FAORG.TrN_NrKSeF as KSeFNumber
			from cdn.tranag FAORG 
			where FAORG.trn_trnid = @invoiceId",
                    new
                    {
                        invoiceId = inputInvoice.ZwrID
                    }
                );

                var correctedInvoicesForSingle = correctedInvoice.ToList();
                AddCorrectedInvoicesToList(correctedInvoicesForSingle, correctedInvoices);
                return (correctionReason, correctedInvoices.ToArray(), correctionPeriodFull);
            }

            return (correctionReason, correctedInvoices.ToArray(), correctionPeriodFull);
        }
    }

    /// <summary>
    /// Turns query rows into FADaneFaKorygowanej entries appended to the shared list. Null rows are
    /// skipped, and a missing KSeF number becomes an empty string rather than null.
    /// </summary>
    private static void AddCorrectedInvoicesToList(List<DocumentCorrectionInfoModel> correctedInvoicesForRelation, List<FADaneFaKorygowanej> correctedInvoices)
    {
        if (!correctedInvoicesForRelation.Any())
        {
            return;
        }

        foreach (var correctedInvoiceForRelation in correctedInvoicesForRelation)
        {
            if (correctedInvoiceForRelation != null)
            {
                correctedInvoices.Add(new FADaneFaKorygowanej
                {
                    NrFaKorygowanej = correctedInvoiceForRelation.FullDocumentNumber,
                    DataWystFaKorygowanej = correctedInvoiceForRelation.IssueDate,
                    NrKSeFFaKorygowanej = correctedInvoiceForRelation.KSeFNumber ?? string.Empty
                });
            }
        }
    }

    /// <summary>
    /// Builds the annotation section. Flags hold 1 or 2 as chosen below. Document attributes are
    /// grouped by Kod, keeping distinct values per code. That grouping drives the self-invoicing
    /// flag and the exemption fields. Margin, transport and intra-community helpers then adjust the
    /// same FAAdnotacje object in sequence.
    /// </summary>
    private FAAdnotacje InvoiceNotes(DokumentHaMag inputInvoice, List<DocumentVatModel> documentVat, KSeFConnector.Entity.Faktura.FA3.FA result)
    {
        // The same per-rate sum is used for the reverse-charge decision and, in the margin branch,
        // for SumaNettoMarza.
        decimal vatRateMarginNetSum = VatSummaryMapper.GetVatRateNetSum(documentVat, 0m, 0m, 4);
        ExportTransactionType exportTransactionType = (ExportTransactionType)inputInvoice.Export;
        Dictionary<string, List<string>> groupedAttributes = inputInvoice.Atrybuty.Cast<IDokAtrybut>()
            .GroupBy(atr => atr.Kod)
            .ToDictionary(g => g.Key, g => g.Select(atr => atr.Wartosc).Distinct().ToList());

        // Only the presence of a "samofakturowanie" attribute matters here; its values are
        // ignored.
        bool isSamofakturowanie = groupedAttributes.TryGetValue("samofakturowanie", out var samofakturowanieValues);

        FAAdnotacje adnotacje = new FAAdnotacje
        {
            MetodaKasowa = inputInvoice.MetodaKasowa == 1 ? (sbyte)1 : (sbyte)2,
            Samofakturowanie = isSamofakturowanie ? (sbyte)1 : (sbyte)2,
            OdwrotneObciazenie = DetermineReverseCharge(exportTransactionType, vatRateMarginNetSum, inputInvoice),
            PodzielonaPlatnosc = inputInvoice.SplitPay == 1 ? (sbyte)1 : (sbyte)2,
            NSTWDT = 2,
            FakturaUproszczona = exportTransactionType == ExportTransactionType.ThreeSidedIntraCommunity ? (sbyte)1 : (sbyte)2,
        };

        // Reduces each attribute code to its first distinct value. An empty group, or a null first
        // value, becomes an empty string, so no entry in this dictionary is null.
        var ExceptionAttributeDict = groupedAttributes
        .ToDictionary(
            kvp => kvp.Key,
            kvp => kvp.Value.FirstOrDefault() ?? string.Empty
        );

        MapSalesExemption(ExceptionAttributeDict, adnotacje);

        /*Procedura marży dla biur podróży lub procedura marży – towary używane, dzieła sztuki, przedmioty kolekcjonerskie i antyki*/
        MapMarginProcedureAndTransportMethod(inputInvoice, adnotacje, documentVat, result);

        // Runs before AnnotationMapper's own intra-community step. That step therefore sees any
        // NowySrodekTransportu array set here.
        MapTransportMeansIntraCommunity(inputInvoice, adnotacje);

        AnnotationMapper.MapTransportMeansIntraCommunity(exportTransactionType, adnotacje);

        return adnotacje;
    }

    /// <summary>
    /// Asks AnnotationMapper for one transport entry per document element, keyed by the element's
    /// Lp and its KSeF values. Null results are dropped. NowySrodekTransportu is only assigned when
    /// at least one entry exists, so an earlier value is never overwritten with an empty array.
    /// </summary>
    private static void MapTransportMeansIntraCommunity(DokumentHaMag inputInvoice, FAAdnotacje adnotacje)
    {
        List<FANowySrodekTransportu> transportMeans = new List<FANowySrodekTransportu>();
        foreach (IElementHaMag element in inputInvoice.Elementy)
        {
            var transportMean = AnnotationMapper.CreateTransportMean(element.Lp, element.KSeFWartosci);

            if (transportMean != null)
            {
                transportMeans.Add(transportMean);
            }
        }

        if (transportMeans.Count > 0)
        {
            adnotacje.NowySrodekTransportu = transportMeans.ToArray();
        }
    }

    /// <summary>
    /// Returns 1 only for the two taxpayer export types when the sum is non-zero. A Korekta 3
    /// document with a negative sum gets 2. For example, a sum of 500 gives 1, while -500 with
    /// Korekta 3 gives 2 and -500 with Korekta 2 gives 1. All other export types, and a zero sum,
    /// give 2.
    /// </summary>
    private static sbyte DetermineReverseCharge(ExportTransactionType exportTransactionType, decimal vatRateMarginNetSum, DokumentHaMag inputInvoice)
    {
        if (
            (exportTransactionType == ExportTransactionType.PurchaserIsTaxPayer ||
            exportTransactionType == ExportTransactionType.IntraCommunityCustomerIsTaxpayer) &&
            vatRateMarginNetSum != 0
            )
        {
            return inputInvoice.Korekta == 3 && vatRateMarginNetSum < 0 ? (sbyte)2 : (sbyte)1;
        }
        return 2;
    }

    /// <summary>
    /// The dictionary values are never null, so the condition below holds exactly when at least one
    /// of the three attribute codes is present. SprzedazZwolniona is then set to 1, and each
    /// present code copies its value, possibly an empty string, into its own field. With none
    /// present nothing is changed.
    /// </summary>
    private static void MapSalesExemption(Dictionary<string, string> ExceptionAttributeDict, FAAdnotacje adnotacje)
    {
        bool exist_polska_ustawa = ExceptionAttributeDict.TryGetValue("Polska ustawa", out string conditionPolishAct);
        bool exist_dyrektywa_unijna = ExceptionAttributeDict.TryGetValue("Dyrektywa unijna", out string conditionEuDirective);
        bool exist_inne_zwolnienia = ExceptionAttributeDict.TryGetValue("Inne zwolnienia", out string conditionProvision);

        if (conditionPolishAct != null || conditionEuDirective != null || conditionProvision != null)
        {
            adnotacje.SprzedazZwolniona = 1;
            if (exist_polska_ustawa)
            {
                adnotacje.SprzedazZWUstawa = conditionPolishAct;
            }
            if (exist_dyrektywa_unijna)
            {
                adnotacje.SprzedazZWDyrektywa = conditionEuDirective;
            }
            if (exist_inne_zwolnienia)
            {
                adnotacje.SprzedazZWPodstawa = conditionProvision;
            }
        }
    }

    /// <summary>
    /// Sets margin flags only when FVMarza is 1. A FVMarzaRodzaj outside 1 to 4 leaves all four
    /// kind flags unset while FakturaVATMarza is still 1.
    /// </summary>
    private static void MapMarginProcedureAndTransportMethod(
    DokumentHaMag inputInvoice,
    FAAdnotacje adnotacje,
    List<DocumentVatModel> documentVat,
    KSeFConnector.Entity.Faktura.FA3.FA result)
    {
        if (inputInvoice.FVMarza == 1)
        {
            adnotacje.FakturaVATMarza = 1;
            switch (inputInvoice.FVMarzaRodzaj)
            {
                case 1:
                    adnotacje.MarzaBiuraPodrozy = 1;
                    break;
                case 2:
                    adnotacje.MarzaTowaryUzywane = 1;
                    break;
                case 3:
                    adnotacje.MarzaDzielaSztuki = 1;
                    break;
                case 4:
                    adnotacje.MarzaKolekcjonerskieAntyki = 1;
                    break;
            }
            // A zero sum leaves SumaNettoMarza unset. The three other net-sum fields are cleared
            // regardless.
            decimal grossSum = VatSummaryMapper.GetVatRateNetSum(documentVat, 0m, 0m, 4);
            if (grossSum != 0)
            {
                result.SumaNettoMarza = grossSum;
            }

            result.SumaNettoInna = null;
            result.SumaNettoRS = null;
            result.SumaNettoOOKraj = null;
        }
        else
        {
            adnotacje.FakturaVATMarza = 2;
        }
    }

    /// <summary>
    /// Creates the Platnosc section first, because both helpers write into it. It loads bank
    /// settlement rows for the document and chooses between the settled and unsettled paths by
    /// whether any row exists. The payment form is set last, so it is applied on both paths.
    /// </summary>
    private async Task PaymentInformation(DokumentHaMag inputInvoice, KSeFConnector.Entity.Faktura.FA3.FA result)
    {
        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            result.Platnosc = new KSeFConnector.Entity.Faktura.FA3.FAPlatnosc();

            // Each row joins a bank event with its payment form, account and bank. The derived
            // table b yields the latest settlement date (from bank records or offsetting events)
            // for the highest matching event id. That date is joined only to the event with that
            // id, so other rows get a null PaymentDate.
            var paymentInfo = await companyDbConnection.QueryAsync<DocumentPaymentModel>(
                @"Select 
	        b.DataZaplaty as PaymentDate,
	        Bnk.BZd_Rozliczono as SettlementStatus,
	        Bnk.BZd_Rozliczono2 as SettlementStatus2,
	        Bnk.BZd_DataReal as ActualRealizationDate,
	        Bnk.BZd_KwotaRoz as SettledAmount,
	        Bnk.BZd_Termin as PaymentDeadline,
	        Bnk.BZd_Kwota as TotalAmount,
	        Bnk.BZd_Waluta as Currency,
	        Bnk.BZd_DokumentTyp as DocumentType,
	        Fpl.FPl_KSeFId as PaymentFormId,
	        BnkRachunki.BRa_Typ as BankAccountType,
	        BnkRachunki.BRa_RachunekNr as BankAccountNumber,
	        BnkNazwy.BNa_Swift as BankSwiftCode,
	        BnkNazwy.BNa_Nazwa1 as BankName,
	        Bnk.BZd_PodmiotID as EntityId,
	        Bnk.BZd_PodmiotTyp as EntityType
	        FROM CDN.BnkZdarzenia as Bnk
	        join CDN.FormyPlatnosci Fpl ON Bnk.BZd_FPlId = Fpl.FPl_FPlId
            join Cdn.BnkRachunki ON BZd_BRaID = BRa_BRaID
            join cdn.BnkNazwy on BRa_BNaID = BNa_BNaId
            left join(select max(a.dataRoz) as DataZaplaty, max(id) as id from (select dataRoz = max(BZp_DataDok), max(BZd_BZdid) as id from CDN.BnkZdarzenia z
            join cdn.BnkRozKwoty on (BRK_LDokTyp = 1 and BRK_LDokID = z.BZd_BZdID or BRK_PDokTyp = 1 and BRK_PDokID = BZd_BZdID)
            join cdn.BnkZapisy on BRK_LDokTyp = 2 and BZp_BZpID = BRK_LDokID or BRK_PDokTyp = 2 and BZp_BZpID = BRK_PDokID
            where z.BZd_DokumentTyp = 1 and z.BZd_DokumentID in (@invoiceId)
            union all
            select dataRoz = max(BRK_DataDok), max(z.BZd_BZdid) as id
            from CDN.BnkZdarzenia z
            join cdn.BnkRozKwoty on (BRK_LDokTyp = 1 and BRK_LDokID = z.BZd_BZdID or BRK_PDokTyp = 1 and BRK_PDokID = BZd_BZdID)
            join cdn.BnkZdarzenia komp on ((BRK_LDokTyp = 1 
	            and komp.BZd_BZdID = BRK_LDokID)  or (BRK_PDokTyp = 1 
	            and komp.BZd_BZdID = BRK_PDokID)) 
	            and komp.BZd_BZdID != z.BZd_BZdID
            where z.BZd_DokumentTyp = 1 and z.BZd_DokumentID in (@invoiceId)) a) b on id = BZd_BZdId
            where Bnk.BZd_DokumentTyp = 1 AND Bnk.BZd_DokumentID in (@invoiceId)",
                   new { invoiceId = inputInvoice.ID }
           );

            var paymentInfoList = paymentInfo.ToList();
            if (paymentInfoList.Any())
            {
                PaymentInfoExist(inputInvoice, result, paymentInfoList);
            }
            else
            {
                PaymentInfoDontExist(inputInvoice, result);
            }

            // A positive KSeFFPLId is cast straight to TFormaPlatnosci. Otherwise the form is
            // reported as "other", with the document's payment form name, or an empty string when
            // that is unavailable.
            if (inputInvoice.KSeFFPLId > 0)
            {
                result.Platnosc.FormaPlatnosci = (TFormaPlatnosci)inputInvoice.KSeFFPLId;
            }
            else
            {
                result.Platnosc.PlatnoscInna = 1;
                result.Platnosc.OpisPlatnosci = ((OP_KASBOLib.IPlatnoscDokumentu)inputInvoice.PlatnoscDokumentu)?.FormaPlatnosci?.Nazwa ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// If any row has SettlementStatus other than 2, partial payments and deadlines are mapped by
    /// PaymentMapper. Only that call can fill the account list. Otherwise the invoice is marked
    /// paid (PlZaplacono = 1) on the latest known payment date. The due date Termin is used when no
    /// row carries a date.
    /// </summary>
    private static void PaymentInfoExist(DokumentHaMag inputInvoice, KSeFConnector.Entity.Faktura.FA3.FA result, List<DocumentPaymentModel> paymentInfoList)
    {
        List<RachunekBankowy> BankAccountsUsedForSettlement = new List<RachunekBankowy>();

        if (paymentInfoList.Exists(p => p.SettlementStatus != 2))
        {
            PaymentMapper.MapPartialPayments(result, paymentInfoList);
            PaymentMapper.MapPaymentDeadlines(result, paymentInfoList, BankAccountsUsedForSettlement, "PLN");
        }
        else
        {
            // DefaultIfEmpty turns "no dated rows" into MinValue, so Max never throws. For
            // example, dates 3 and 10 of a month give the 10th, and all-null dates give MinValue,
            // which is then replaced by Termin.
            DateTime maxPaidDate = DateTime.MinValue;
            maxPaidDate = paymentInfoList
                .Select(p => p.PaymentDate)
                .Where(d => d.HasValue)
                .DefaultIfEmpty(maxPaidDate)
                .Max()
                .Value;

            if (maxPaidDate == DateTime.MinValue)
            {
                maxPaidDate = inputInvoice.Termin;
            }

            result.Platnosc.PlZaplacono = 1;
            result.Platnosc.PlDataZaplaty = maxPaidDate;
        }

        if (BankAccountsUsedForSettlement.Count > 0)
        {
            result.Platnosc.RachunekBankowy = BankAccountsUsedForSettlement.ToArray();
        }
    }

    /// <summary>
    /// Used when no bank rows exist. It writes one payment term with the due date and a text of the
    /// remaining amount and currency. It also builds a single bank account from the payment form's
    /// account, or the payer account number when that is missing.
    /// </summary>
    private void PaymentInfoDontExist(DokumentHaMag inputInvoice, KSeFConnector.Entity.Faktura.FA3.FA result)
    {
        var paymentTerm = new KSeFConnector.Entity.Faktura.FA3.FAPlatnoscTerminyPlatnosci
        {
            TerminPlatnosci = inputInvoice.Termin
        };

        OP_KASBOLib.IPlatnoscDokumentu documentPayment = (OP_KASBOLib.IPlatnoscDokumentu)inputInvoice.PlatnoscDokumentu;

        // Null if the payment object is missing. Otherwise total minus settled, e.g. 1000.00 −
        // 400.00 gives "Kwota do zapłaty: 600.00" followed by the currency symbol. The null case
        // falls back to the document's KwotaCalkowita.
        decimal? remainingAmount = documentPayment?.KwotaCalkowita - documentPayment?.SumaKwotRoz;
        decimal amountToPay = remainingAmount ?? inputInvoice.KwotaCalkowita;
        string paymentCurrency = string.IsNullOrEmpty(documentPayment?.Waluta?.Symbol) ? _companyData.SystemCurrency : documentPayment?.Waluta?.Symbol;

        paymentTerm.TerminPlatnosciOpis = string.Format("Kwota do zapłaty: {0} {1}", amountToPay, paymentCurrency);
        result.Platnosc.TerminyPlatnosci = new List<KSeFConnector.Entity.Faktura.FA3.FAPlatnoscTerminyPlatnosci> { paymentTerm }.ToArray();

        RachunekBankowy bankAccount = new RachunekBankowy();
        string accountNumber = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(documentPayment?.FormaPlatnosci?.Rachunek?.RachunekNr ?? inputInvoice.PlatnikRachunekNr);

        // An account containing any letter is treated as foreign, except one longer than two
        // characters starting with "PL" in any case. The "PL" prefix is kept in NrRachunkuPL.
        bool isForeignAccount = accountNumber.Any(char.IsLetter);
        if (accountNumber.Length > 2 && accountNumber.Substring(0, 2).ToUpper() == "PL")
        {
            isForeignAccount = false;
        }

        string swiftCode = documentPayment?.FormaPlatnosci?.Rachunek?.Bank?.Swift;
        bool accountMapped = false;

        // A foreign account without a SWIFT code is not written at all. A domestic account is
        // always written, with SWIFT added only when present.
        if (isForeignAccount)
        {
            if (!string.IsNullOrEmpty(swiftCode))
            {
                bankAccount.NrRachunkuZagr = KSeFDbInvoiceHandler.RemoveWhitespacesAndHyphens(accountNumber);
                bankAccount.NrRachunkuSWIFT = swiftCode;
                bankAccount.NazwaBanku = documentPayment?.FormaPlatnosci?.Rachunek?.Bank?.NazwaPelna;
                accountMapped = true;
            }
        }
        else
        {
            bankAccount.NrRachunkuPL = accountNumber;
            bankAccount.NazwaBanku = documentPayment?.FormaPlatnosci?.Rachunek?.Bank?.NazwaPelna;
            if (swiftCode?.Length > 0)
            {
                bankAccount.NrRachunkuSWIFT = swiftCode;
            }
            accountMapped = true;
        }

        if (accountMapped)
        {
            result.Platnosc.RachunekBankowy = new RachunekBankowy[] { bankAccount };
        }
    }

    /// <summary>
    /// Maps the two advance-invoice kinds to ZAL and KOR_ZAL; any other Rodzaj returns null.
    /// </summary>
    internal static KSeFConnector.Entity.Enums.TRodzajFaktury? GetCashAdvanceInvoiceType(int rodzaj)
    {
        return rodzaj switch
        {
            (int)DocumentKind.SalesInvoiceAdvanceInvoice => KSeFConnector.Entity.Enums.TRodzajFaktury.ZAL,
            (int)DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection => KSeFConnector.Entity.Enums.TRodzajFaktury.KOR_ZAL,
            _ => null
        };
    }

    /// <summary>
    /// True when the document has settled advances (Zaliczki), whether or not it is a correction.
    /// It is also true when it lists advance invoices (FakturyZaliczkowe) and Korekta is 0.
    /// </summary>
    internal static bool HasAdvanceInvoices(DokumentHaMag inputInvoice) => inputInvoice.Zaliczki?.Count > 0 || (inputInvoice.FakturyZaliczkowe?.Count > 0 && inputInvoice.Korekta == 0);

    /// <summary>
    /// Checks run in priority order. The advance kind wins first. Then any advance data gives ROZ,
    /// even on a correction that has Zaliczki. Then Korekta 6 gives KOR without a query. Then other
    /// corrections consult the database. Everything else is VAT.
    /// </summary>
    private async Task<TRodzajFaktury> DeterminateInvoiceType(DokumentHaMag input)
    {
        var results = GetCashAdvanceInvoiceType(input.Rodzaj);

        if (results != null)
        {
            return (TRodzajFaktury)results;
        }
        else if (HasAdvanceInvoices(input))
        {
            return TRodzajFaktury.ROZ;
        }
        else if (input.Korekta == 6)
        {
            return TRodzajFaktury.KOR;
        }
        else if (input.Korekta > 0)
        {
            return await GetCorrectionInvoiceType(input);
        }
        else
        {
            return TRodzajFaktury.VAT;
        }
    }

    /// <summary>
    /// Returns KOR_ROZ when the corrected document (ZwrID) has included advance-invoice rows. It
    /// also returns KOR_ROZ when a bank advance settlement for that document is dated on or before
    /// its operation date in the same month. Otherwise it returns KOR. The second query runs only
    /// if the first finds nothing.
    /// </summary>
    private async Task<TRodzajFaktury> GetCorrectionInvoiceType(DokumentHaMag input)
    {
        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            int hasRelations = await companyDbConnection.QueryFirstOrDefaultAsync<int>(@"SELECT count(TrZ_NumerPelny) from CDN.TraFakZaliczkowe where TrZ_Uwzgledniac = 1 and TrZ_TrNID = @relatedDocumentId",
                new
                {
                    relatedDocumentId = input.ZwrID
                });
            if (hasRelations > 0)
            {
                return TRodzajFaktury.KOR_ROZ;
            }

            int isAdvancePaymentPostedInTheSameMonthAsItsInvoice = await companyDbConnection.QueryFirstOrDefaultAsync<int>(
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
            	AND TrN_TrNID = @relatedDocumentId", new { relatedDocumentId = input.ZwrID }
            );
            return isAdvancePaymentPostedInTheSameMonthAsItsInvoice > 0 ? TRodzajFaktury.KOR_ROZ : TRodzajFaktury.KOR;
        }
    }

    /// <summary>
    /// Advance invoices use the relation query alone. Other kinds take the document's own
    /// advance-invoice list and settled advances. The returned arrays are never null.
    /// </summary>
    private async Task<(FakturaZaliczkowa[]?, ZaliczkaCzesciowa[]?)> GetCashAdvanceInfo(DokumentHaMag inputInvoice)
    {
        List<FakturaZaliczkowa> cashAdvances = new List<FakturaZaliczkowa>();
        List<ZaliczkaCzesciowa> cashAdvancesSettled = new List<ZaliczkaCzesciowa>();
        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            if (inputInvoice.Rodzaj == (int)DocumentKind.SalesInvoiceAdvanceInvoice)
            {
                await AddCashAdvancesToList(inputInvoice, companyDbConnection, cashAdvances);
            }
            else
            {
                await HandleRegularCashAdvance(inputInvoice, companyDbConnection, cashAdvances, cashAdvancesSettled);
            }
        }

        return (cashAdvances.ToArray(), cashAdvancesSettled.ToArray());
    }

    private async Task HandleRegularCashAdvance(DokumentHaMag inputInvoice, IDbConnection companyDbConnection, List<FakturaZaliczkowa> cashAdvances, List<ZaliczkaCzesciowa> cashAdvancesSettled)
    {
        await ProcessFakturyZaliczkoweList(inputInvoice, companyDbConnection, cashAdvances);
        
        await ProcessZaliczkiList(inputInvoice, companyDbConnection, cashAdvancesSettled);
    }

    /// <summary>
    /// Skips entries not marked for inclusion (Uwzgledniac other than 1). It also skips an entry
    /// whose full number already appears as NrFaZaliczkowej in the list. Each remaining entry costs
    /// one query for its KSeF number.
    /// </summary>
    private async Task ProcessFakturyZaliczkoweList(
        DokumentHaMag inputInvoice, 
        IDbConnection companyDbConnection, 
        List<FakturaZaliczkowa> cashAdvances)
    {
        if (inputInvoice.FakturyZaliczkowe == null || inputInvoice.FakturyZaliczkowe.Count <= 0)
        {
            return;
        }

        foreach (var item in inputInvoice.FakturyZaliczkowe)
        {
            var cashAdvance = (IElementFakZal)item;

            if (cashAdvance.Uwzgledniac != 1)
            {
                continue; 
            }

            bool cashAdvanceExist = cashAdvances.Exists(x => x.NrFaZaliczkowej == cashAdvance.NumerPelny);

            if (cashAdvanceExist)
            {
                continue; 
            }
            await AddFakturyZaliczkoweToList(companyDbConnection, cashAdvances, cashAdvance);
        }
    }

    /// <summary>
    /// Adds one partial-advance entry per settled advance, each needing one exchange-rate query.
    /// Nothing is deduplicated.
    /// </summary>
    private async Task ProcessZaliczkiList(
        DokumentHaMag inputInvoice, 
        IDbConnection companyDbConnection,
        List<ZaliczkaCzesciowa> cashAdvancesSettled)
    {
        if (inputInvoice.Zaliczki == null || inputInvoice.Zaliczki.Count <= 0)
        {
            return;
        }

        foreach (var item in inputInvoice.Zaliczki)
        {
            OP_KASBOLib.IZaliczka cashAdvance = (OP_KASBOLib.IZaliczka)item;
            await AddZaliczkiToList(companyDbConnection, cashAdvancesSettled, cashAdvance);
        }
    }

    /// <summary>
    /// Copies the advance date and amount, then reads the bank record's rate pair. The rate is
    /// stored only when the pair is not exactly 1 and 1, e.g. 432.10 / 100 gives 4.321000 after
    /// rounding to six places.
    /// </summary>
    private static async Task AddZaliczkiToList(
        IDbConnection companyDbConnection, 
        List<ZaliczkaCzesciowa> cashAdvancesSettled, 
        OP_KASBOLib.IZaliczka cashAdvance)
    {
        var cashAdvanceSettled = new ZaliczkaCzesciowa();
        cashAdvanceSettled.P_6Z = cashAdvance.DataDok;
        cashAdvanceSettled.P_15Z = cashAdvance.Kwota;

        var (kursL, kursM) = await companyDbConnection.QueryFirstOrDefaultAsync<(decimal, decimal)>(
            @"SELECT BZP_KursL, BZP_KursM FROM cdn.BnkZapisy WHERE BZp_BZpID = @bzpId",
            new
            {
                bzpId = cashAdvance.BZpID
            }
        );

        if (kursL != 1 || kursM != 1)
        {
            cashAdvanceSettled.KursWalutyZW = Decimal.Round(kursL / kursM, 6);
        }

        cashAdvancesSettled.Add(cashAdvanceSettled);
    }

    /// <summary>
    /// Prefers the advance invoice's KSeF number. The full document number is stored only when the
    /// KSeF number is empty or null, so exactly one of the two fields is set.
    /// </summary>
    private static async Task AddFakturyZaliczkoweToList(
        IDbConnection companyDbConnection, 
        List<FakturaZaliczkowa> cashAdvances, 
        IElementFakZal cashAdvance)
    {
        var cashAdvanceSettled = new FakturaZaliczkowa();

        string referencedTransactionKSeF = await companyDbConnection.QueryFirstOrDefaultAsync<string>(
            "SELECT TrN_NrKSeF FROM CDN.TraNag WHERE TrN_TrNID = @invoiceId",
            new { invoiceId = cashAdvance.ID }
        );

        if (!string.IsNullOrEmpty(referencedTransactionKSeF))
        {
            cashAdvanceSettled.NrKSeFFaZaliczkowej = referencedTransactionKSeF;
        }
        else
        {
            cashAdvanceSettled.NrFaZaliczkowej = cashAdvance.NumerPelny;
        }

        cashAdvances.Add(cashAdvanceSettled);
    }

    /// <summary>
    /// Finds advance invoices of kind 302200 through two relation hops (302 to 320, then 320 to
    /// 302). Only ids lower than the current document qualify. An advance invoice is excluded once
    /// it is included (TrZ_Uwzgledniac = 1) in a document whose TrN_Bufor is not -1. Each row
    /// yields one entry, with the KSeF number if present and the full number otherwise.
    /// </summary>
    private static async Task AddCashAdvancesToList(DokumentHaMag inputInvoice, IDbConnection companyDbConnection, List<FakturaZaliczkowa> cashAdvances)
    {
        var relatedInvoice = await companyDbConnection.QueryAsync<DocumentCashAdvanceModel>(
            @"SELECT 
                FPF.TrN_NumerPelny as FullDocumentNumber, 
                FPF.TrN_NrKSeF as KSeFNumber
			FROM CDN.TraNagRelacje REL
			LEFT JOIN CDN.TraNagRelacje REL1  ON REL1.TrR_TRNID = REL.TrR_FAId  AND REL1.TrR_TrNTyp IN(320) AND REL1.TrR_FaTyp IN(302)
			LEFT JOIN CDN.TraNag FPF ON FPF.TrN_TrNID = REL1.TrR_FAId
			WHERE @invoiceId = REL.TrR_TrNId  AND REL.TrR_TrNTyp IN(302) AND REL.TrR_FaTyp IN(320)
			and FPF.TrN_TrNID < @invoiceId and FPF.TrN_Rodzaj = 302200
			and not exists(select * from CDN.TraFakZaliczkowe  join cdn.tranag fin on TrZ_TrNID = fin.Trn_TrnId  where TrZ_Uwzgledniac = 1 and TrZ_FZID = FPF.Trn_TrnId  and fin.TrN_Bufor != -1)",
            new { invoiceId = inputInvoice.ID }
        );

        var relatedInvoiceList = relatedInvoice.ToList();

        if (relatedInvoiceList.Any())
        {
            foreach (var item in relatedInvoiceList)
            {
                var cashAdvance = new FakturaZaliczkowa();
                string nrKSeFFaZaliczkowej = item.KSeFNumber; 
                if (!string.IsNullOrEmpty(nrKSeFFaZaliczkowej))
                {
                    cashAdvance.NrKSeFFaZaliczkowej = nrKSeFFaZaliczkowej;
                }
                else
                {
                    cashAdvance.NrFaZaliczkowej = item.FullDocumentNumber;
                }
                cashAdvances.Add(cashAdvance);
            }
        }
    }

    /// <summary>
    /// Returns null for advance invoice kinds and collective corrections, so FaWiersze is omitted
    /// for them. For the rest it loads GTU and procedure codes for all non-deposit lines in one
    /// query. It then maps each non-deposit element in order: base data, price, codes, value,
    /// EAN/CN, VAT rate.
    /// </summary>
    private async Task<FAFaWiersze> PrepareFaWierszeSection(DokumentHaMag inputInvoice, List<DocumentVatModel> documentVat, DocumentKind documentKind, CorrectionType correctionType)
    {
        if (documentKind == DocumentKind.SalesInvoiceAdvanceInvoice || documentKind == DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection || correctionType == CorrectionType.CollectiveCorrection)
        {
            return null;
        }

        List<FAFaWierszeFaWiersz> elements = new List<FAFaWierszeFaWiersz>();

        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            var results = await companyDbConnection.QueryAsync<(int LineNumber, string? GTUCode, string? ProcedureCode)>(
                                            
                @"SELECT 
                            Tre_Lp as LineNumber,
                            Gdu.KV7_Kod as GTUCode,
                            Procedura.KV7_Kod as ProcedureCode
                        FROM CDN.TraElem AS FAElem
                        LEFT JOIN CDN.KodyJPKV7 AS Gdu
                            ON FAElem.TrE_KSeFKodGTU = Gdu.KV7_KV7ID
                        LEFT JOIN CDN.KodyJPKV7 AS Procedura
                            ON FAElem.TrE_KSeFProcedura = Procedura.KV7_KV7ID
                        WHERE 
                            FAElem.TrE_TrNID IN (@invoiceId)
                            AND FAElem.TrE_Kaucja = 0;",
                new
                {
                    invoiceId = inputInvoice.ID
                }
            );
            // Materialised once so the per-element lookup below does not re-enumerate the query.
            var resultsList = results.ToList();

            foreach (IElementHaMag element in inputInvoice.Elementy)
            {
                // Deposit elements (Kaucja not 0) are left out, matching the TrE_Kaucja = 0 filter
                // of the code query.
                if (element.Kaucja != 0)
                {
                    continue;
                }
                FAFaWierszeFaWiersz newElem = NewMethod(inputInvoice, element);

                // Runs before the value and rate steps, which depend on the returned rate and
                // values. It also issues one database query per element.
                var (stawkaVAT, netValue, grossValue) = await GetPriceInformation(inputInvoice, companyDbConnection, element, newElem);

                // Matched on the line number as text. With no match Find returns the default tuple
                // with null codes, and no code is set.
                var elemJpkCodes = resultsList.Find(x => x.LineNumber.ToString() == newElem.ElementLp);
                MapGTUandJPKProcedures(newElem, elemJpkCodes);
                MapLineValues(inputInvoice, documentVat, stawkaVAT, element, newElem, netValue, grossValue);
                MapBasicInfo(element, newElem);
                MapVATRate(inputInvoice, element, newElem, stawkaVAT);

                elements.Add(newElem);
            }
        }

        var faWierszeSection = new FAFaWiersze
        {
            FaWiersz = elements.ToArray()
        };

        return faWierszeSection;
    }

    /// <summary>
    /// Writes either the net or the gross line value, following the document's TypNB. The value is
    /// scaled by the ratio of all type 0, 1 and 2 net sums to the type 0 and 2 sums for this
    /// element's rate and flag. For example, sums 100, 20 and 0 give a factor of 120/100, so a net
    /// value of 50 becomes 60.00.
    /// </summary>
    private static void MapLineValues(DokumentHaMag inputInvoice, List<DocumentVatModel> documentVat, decimal stawkaVAT, IElementHaMag elem, FAFaWierszeFaWiersz newElem, decimal netValue, decimal grossValue)
    {
        decimal netSumType0 = VatSummaryMapper.GetVatRateNetSumByType(documentVat, stawkaVAT, elem.Flaga, 0);
        decimal netSumType1 = VatSummaryMapper.GetVatRateNetSumByType(documentVat, stawkaVAT, elem.Flaga, 1);
        decimal netSumType2 = VatSummaryMapper.GetVatRateNetSumByType(documentVat, stawkaVAT, elem.Flaga, 2);

        if (inputInvoice.TypNB == KSeFPriceConsts.NET)
        {
            // Advance invoices, and documents whose type 0 and type 1 sums or type 0 and type 2
            // sums for this rate are zero, keep the line value unchanged.
            if (inputInvoice.Rodzaj == (int)DocumentKind.SalesInvoiceAdvanceInvoice || netSumType0 + netSumType1 == 0 || netSumType0 + netSumType2 == 0)
            {
                newElem.ElementWartoscNetto = Decimal.Round(netValue, 2);
                return;
            }

            newElem.ElementWartoscNetto = Decimal.Round(netValue * ((netSumType0 + netSumType2 + netSumType1) / (netSumType0 + netSumType2)), 2);
            return;
        }

        // Non-NET documents take the gross branch with the same skip conditions and scaling
        // factor.
        if (inputInvoice.Rodzaj == (int)DocumentKind.SalesInvoiceAdvanceInvoice || netSumType0 + netSumType1 == 0 || netSumType0 + netSumType2 == 0)
        {
            newElem.ElementWartoscBrutto = Decimal.Round(grossValue, 2);
            return;
        }

        newElem.ElementWartoscBrutto = Decimal.Round(grossValue * ((netSumType0 + netSumType2 + netSumType1) / (netSumType0 + netSumType2)), 2);
    }

    /// <summary>
    /// Uses TryParse, so unknown or empty codes are ignored instead of failing the line.
    /// </summary>
    private static void MapGTUandJPKProcedures(FAFaWierszeFaWiersz newElem, (int LineNumber, string? GTUCode, string? ProcedureCode) elemJpkCodes)
    {
        if (!string.IsNullOrEmpty(elemJpkCodes.GTUCode) && Enum.TryParse(elemJpkCodes.GTUCode, out TGTU gtu))
        {
            newElem.ElementGrupaJPK = gtu;
        }

        if (!string.IsNullOrEmpty(elemJpkCodes.ProcedureCode) && Enum.TryParse(elemJpkCodes.ProcedureCode, out TOznaczenieProcedury procedure))
        {
            newElem.ElementProceduraJPK = procedure;
        }
    }

    /// <summary>
    /// Reads a price and quantity pair for the invoice from the database. When no row exists the
    /// tuple defaults to zeros. Zeros are replaced by 1 before use, so the price service never
    /// receives a zero proforma price or quantity. The element's TypNB then selects a net price (1)
    /// or a gross price (2) for the line. Any other TypNB throws and aborts the mapping.
    /// </summary>
    private static async Task<(decimal stawkaVAT, decimal netValue, decimal grossValue)> GetPriceInformation(DokumentHaMag inputInvoice, IDbConnection companyDbConnection, IElementHaMag elem, FAFaWierszeFaWiersz newElem)
    {
        var (cenaWWD, Tre_IloscJM) = await companyDbConnection.QueryFirstOrDefaultAsync<(decimal, decimal)>(
            @"SELECT 
                            FPFELEM.TrE_CenaWWD,
                            FPFELEM.Tre_IloscJM
                        FROM CDN.TraElem AS FAElem
                        LEFT JOIN CDN.TraElem AS FPFELEM 
                            ON FAElem.TrE_TRNID = FPFELEM.TrE_TRNID 
                            AND FAElem.TrE_LpPow = FPFELEM.TrE_LpPow
                        WHERE 
                            FAElem.TrE_TrNID IN (@invoiceId)
                            AND FAElem.TrE_Kaucja = 0;",
            new
            {
                invoiceId = inputInvoice.ID
            }
        );

        var unitPriceAfterDiscount = elem.CenaWWD;
        var unitPriceAfterDiscountBeforeImportNormalization = cenaWWD == 0 ? 1 : cenaWWD;
        var unitPriceBeforeDiscount = elem.Cena0WD;
        var stawkaVAT = elem.Stawka;
        var netValue = elem.WartoscNettoWal;
        var grossValue = elem.WartoscBruttoWal;
        var Tre_IloscJMbeforeImportNormalization = Tre_IloscJM == 0 ? 1 : Tre_IloscJM;
        var Tre_ElemCorrected_IloscJM = Convert.ToDecimal(elem.IloscJMKW);
        var documentCorrectionType = inputInvoice.Korekta;
        // Four decimal places when the element is flagged for four-place prices, otherwise two.
        var decimalPlaces = elem.CenaZCzteremaMiejscami == 1 ? 4 : 2;
        var typNb = elem.TypNB;
        var documentKind = (DocumentKind)inputInvoice.Rodzaj;

        switch (typNb)
        {
            case 1:

                var priceCalcParamsNet = new PriceCalculationParameters
                {
                    PriceType = typNb,
                    DocumentKind = documentKind,
                    UnitPriceAfterDiscount = unitPriceAfterDiscount,
                    UnitPriceAfterDiscountProforma = unitPriceAfterDiscountBeforeImportNormalization,
                    UnitPriceBeforeDiscount = unitPriceBeforeDiscount,
                    TaxRate = stawkaVAT,
                    LineValue = netValue,
                    QuantityProforma = Tre_IloscJMbeforeImportNormalization,
                    QuantityCorrection = Tre_ElemCorrected_IloscJM,
                    DocumentCorrectionType = documentCorrectionType,
                    DecimalPlaces = decimalPlaces
                };
                newElem.ElementCenaNetto = PriceCalculationService.CalculateNetPrice(priceCalcParamsNet);
                break;

            case 2:

                var priceCalcParamsGross = new PriceCalculationParameters
                {
                    PriceType = typNb,
                    DocumentKind = documentKind,
                    UnitPriceAfterDiscount = unitPriceAfterDiscount,
                    UnitPriceAfterDiscountProforma = unitPriceAfterDiscountBeforeImportNormalization,
                    UnitPriceBeforeDiscount = unitPriceBeforeDiscount,
                    TaxRate = stawkaVAT,
                    LineValue = grossValue,
                    QuantityProforma = Tre_IloscJMbeforeImportNormalization,
                    QuantityCorrection = Tre_ElemCorrected_IloscJM,
                    DocumentCorrectionType = documentCorrectionType,
                    DecimalPlaces = decimalPlaces
                };
                newElem.ElementCenaBrutto = PriceCalculationService.CalculateGrossPrice(priceCalcParamsGross);
                break;

            default:
                // Any TypNB other than 1 or 2 stops the whole invoice mapping.
                throw new InvalidOperationException($"Unknown TypNB value: {elem.TypNB}");

        }

        // Returns the raw rate and the currency net and gross values, which MapLineValues and
        // MapVATRate reuse.
        return (stawkaVAT, netValue, grossValue);
    }

    /// <summary>
    /// Builds the base line from the element's number, name, unit and quantity. The exchange rate
    /// KursL/KursM is added, rounded to six places, when the header currency differs from the
    /// system currency; e.g. 4.25 / 1 gives 4.250000.
    /// </summary>
    private FAFaWierszeFaWiersz NewMethod(DokumentHaMag inputInvoice, IElementHaMag elem)
    {
        FAFaWierszeFaWiersz newElem = new FAFaWierszeFaWiersz
        {
            ElementLp = elem.Lp.ToString(),
            ElementNazwa = elem.TowarNazwa,
            ElementJM = elem.JM,
            ElementIlosc = Convert.ToDecimal(elem.IloscJM),
        };

        if (elem.SymbolWalutyZNaglowka != _companyData.SystemCurrency)
        {
            newElem.ElementKursWaluty = Decimal.Round(Convert.ToDecimal(elem.KursLZNaglowka) / Convert.ToDecimal(elem.KursMZNaglowka), 6);
        }

        // For Korekta 2, 3, 5 and 8 the quantity is replaced by the corrected quantity IloscJMKW.
        // Other values keep IloscJM.
        if (inputInvoice.Korekta == 2 || inputInvoice.Korekta == 3 || inputInvoice.Korekta == 5 || inputInvoice.Korekta == 8)
        {
            newElem.ElementIlosc = Convert.ToDecimal(elem.IloscJMKW);
        }
        else
        {
            newElem.ElementIlosc = Convert.ToDecimal(elem.IloscJM);
        }

        return newElem;
    }

    /// <summary>
    /// Copies EAN and CN codes only when non-empty, leaving the fields unset otherwise.
    /// </summary>
    private static void MapBasicInfo(IElementHaMag elem, FAFaWierszeFaWiersz newElem)
    {
        if (!string.IsNullOrEmpty(elem.TowarEAN))
        {
            newElem.ElementEAN = elem.TowarEAN;
        }

        if (!string.IsNullOrEmpty(elem.KodCN))
        {
            newElem.ElementKodCN = elem.KodCN;
        }
    }

    /// <summary>
    /// No rate is written for margin documents whose export type is 0 or PurchaserIsTaxPayer. OSS
    /// documents carry the raw rate in the OSS field. All others get the rate translated by
    /// InvoiceDataMapper from flag, rate, product type and export type.
    /// </summary>
    private static void MapVATRate(DokumentHaMag inputInvoice, IElementHaMag elem, FAFaWierszeFaWiersz newElem, decimal stawkaVAT)
    {
        ExportTransactionType exportTransactionType = (ExportTransactionType)inputInvoice.Export;

        if ((exportTransactionType == 0 ||
            exportTransactionType == ExportTransactionType.PurchaserIsTaxPayer) &&
            inputInvoice.FVMarza == 1)
        {
            return;
        }
        else if (exportTransactionType == ExportTransactionType.OSSProcedure)
        {
            newElem.ElementStawkaVATOSS = stawkaVAT;
        }
        else
        {
            newElem.ElementStawkaVAT = InvoiceDataMapper.GetKsefVatRate(elem.Flaga, stawkaVAT, (ProductType)elem.TowarTyp, exportTransactionType);
        }
    }

    /// <summary>
    /// Writes OkresFa only when both period dates are present and not both empty or MinValue. It
    /// then clears DataDostawy so the invoice carries the period instead of a single delivery date.
    /// If only one date is MinValue, that value is still copied.
    /// </summary>
    private static void CorrectionRelatedInformation(KSeFConnector.Entity.Faktura.FA3.FA result, DokumentHaMag inputInvoice)
    {
        if (inputInvoice.DokumentHaMagKSeF?.DataPoczatkowaOkresu == null || inputInvoice.DokumentHaMagKSeF?.DataKoncowaOkresu == null)
        {
            return;
        }

        if (inputInvoice.DokumentHaMagKSeF?.DataPoczatkowaOkresu == DateTime.MinValue && inputInvoice.DokumentHaMagKSeF?.DataKoncowaOkresu == DateTime.MinValue)
        {
            return;
        }

        if (inputInvoice.DokumentHaMagKSeF?.DataPoczatkowaOkresu.IsNullOrMinDate() == true && inputInvoice.DokumentHaMagKSeF?.DataKoncowaOkresu.IsNullOrMinDate() == true)
        {
            return;
        }

        FAOkresFa period = new FAOkresFa();

        if (inputInvoice.DokumentHaMagKSeF?.DataPoczatkowaOkresu != null)
        {
            period.DataSprzedazyOd = inputInvoice.DokumentHaMagKSeF.DataPoczatkowaOkresu;
        }

        if (inputInvoice.DokumentHaMagKSeF?.DataKoncowaOkresu != null)
        {
            period.DataSprzedazyDo = inputInvoice.DokumentHaMagKSeF.DataKoncowaOkresu;
        }

        result.OkresFa = period;

        result.DataDostawy = null;
    }

    /// <summary>
    /// Only applies to documents of kind 302200. The first query returns one row per related 320
    /// document; the second returns all lines of those related documents. Each header row
    /// overwrites ZamWartoscBrutto and rebuilds the same full line list, so with several rows the
    /// last row's amount, price type and export type win. Zamowienie is set whenever at least one
    /// header row comes back.
    /// </summary>
    private async Task AssignOrderInfo(DokumentHaMag inputInvoice, KSeFConnector.Entity.Faktura.FA3.FA result)
    {
        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            var categoryInfo = await companyDbConnection.QueryAsync<DocumentOrderInfoModel>(@"
            SELECT 
                FPF.TrN_RazemBruttoWal as OrderGrossAmount,
                FPF.TrN_TypNB as PriceType,
                FPF.TrN_Export as ExportType
            FROM CDN.TraNag FA 
            LEFT JOIN CDN.TraNagRelacje REL on FA.trn_trnid = REL.TrR_TrNId AND REL.TrR_TrNTyp IN (302) AND REL.TrR_FaTyp IN (320)
            LEFT JOIN CDN.TraNag FPF on FPF.TrN_TrNId = REL.TrR_FaID
            WHERE FA.TrN_Rodzaj = 302200 AND FA.TrN_TrNID in (@invoiceId)",
                new
                {
                    invoiceId = inputInvoice.ID
                }
            );

            IEnumerable<DocumentOrderElementModel> cachedResults = await companyDbConnection.QueryAsync<DocumentOrderElementModel>(
            @"SELECT 
	        TrE_TwrNazwa as ProductName,
	        TrE_TwrKod as ProductCode,
	        TrE_TwrTyp as ProductType,
	        Tre_Lp as LineNumber,
	        Tre_JM as Unit,
	        Tre_IloscJM as QuantityInUnits,
	        TrE_SplitPay as SplitPay,
	        TrE_TwrEAN as ProductEAN,
	        TrE_KodCN as CNCode,
	        Tre_CenaZCzteremaMiejscami as PriceWithFourDecimals,
	        TrE_CenaWWD as PriceAfterDiscount,
	        TrE_Stawka as VatRate,
	        TrE_WartoscNettoWal as NetValueInCurrency,
	        TrE_WartoscBruttoWal as GrossValueInCurrency,
	        TrE_Flaga as VatFlag,
	        Gdu.KV7_Kod as GTUCode,
            Procedura.KV7_Kod as ProcedureCode
	        from CDN.TrAElem 
	        left join cdn.towary on Tre_TwrId = Twr_TwrId
	        left join cdn.KodyJPKV7 Gdu on TrE_KSeFKodGTU = Gdu.KV7_KV7ID
			left join cdn.KodyJPKV7 Procedura on TrE_KSeFProcedura = Procedura.KV7_KV7ID
	        left join  CDN.TraNagRelacje REL on tre_trnid = REL.TrR_FAId  AND REL.TrR_TrNTyp IN (302) AND REL.TrR_FaTyp IN (320)
	        left join  CDN.TraNag FA on FA.TrN_TrNId = REL.TrR_TrNID
	        where  FA.TrN_Rodzaj = 302200 and FA.TrN_TrNId in (@invoiceId)", 
            new
            {
                invoiceId = inputInvoice.ID
            });

            List<DocumentOrderInfoModel> infoResults = categoryInfo.ToList();
            List<DocumentOrderElementModel> results = cachedResults.ToList();

            if (infoResults.Any())
            {
                var orderSection = new FAZamowienie();

                foreach (var categoryInfoItem in infoResults)
                {

                    orderSection.ZamWartoscBrutto = categoryInfoItem.OrderGrossAmount;
                    int priceType = categoryInfoItem.PriceType;
                    ExportTransactionType exportType = categoryInfoItem.ExportType;

                    if (results.Any())
                    {
                        List<FAZamowienieZamowienieWiersz> orderLines = new List<FAZamowienieZamowienieWiersz>();

                        foreach (var product in results)
                        {
                            FAZamowienieZamowienieWiersz orderLine = new FAZamowienieZamowienieWiersz();

                            NewMethodz(inputInvoice, orderLine, product);
                            GetOrderSectionPrice(priceType, orderLine, product);
                            GetOrderSectionVat(exportType, orderLine, product);
                            GetOrderSectionJpkCodes(product, orderLine);

                            orderLines.Add(orderLine);
                        }

                        orderSection.ZamowienieWiersz = orderLines.ToArray();
                        // The line count is written as text, taken from the number of loaded
                        // lines.
                        orderSection.ZamLiczbaWierszy = results.Count.ToString();
                    }
                    else
                    {
                        orderSection.ZamLiczbaWierszy = "0";
                    }
                }
                result.Zamowienie = orderSection;
            }
        }
    }

    /// <summary>
    /// Unlike the invoice-line mapping, Enum.Parse here throws on a code that is not a TGTU or
    /// TOznaczenieProceduryZ name.
    /// </summary>
    private static void GetOrderSectionJpkCodes(DocumentOrderElementModel product, FAZamowienieZamowienieWiersz orderLine)
    {
        if (!string.IsNullOrEmpty(product.GTUCode))
        {
            orderLine.ZamElementGrupaJPK = (TGTU?)Enum.Parse(typeof(TGTU), product.GTUCode);
        }

        if (!string.IsNullOrEmpty(product.ProcedureCode))
        {
            orderLine.ZamElementProceduraJPK = (TOznaczenieProceduryZ?)Enum.Parse(typeof(TOznaczenieProceduryZ), product.ProcedureCode);
        }
    }

    /// <summary>
    /// OSS orders keep the raw rate; all others are translated through the shared VAT-rate helper.
    /// </summary>
    private static void GetOrderSectionVat(ExportTransactionType exportType, FAZamowienieZamowienieWiersz orderLine, DocumentOrderElementModel product)
    {
        if (exportType == ExportTransactionType.OSSProcedure)
        {
            orderLine.ZamElementStawkaVATOSS = product.VatRate;
        }
        else
        {
            orderLine.ZamElementStawkaVAT = InvoiceDataMapper.GetKsefVatRate((int)product.VatFlag, product.VatRate, (ProductType)product.ProductType, exportType);
        }
    }

    /// <summary>
    /// Price type 1 keeps the price rounded. Price type 2 subtracts the VAT part, rounded
    /// separately: 123 at 23% gives 123 − 23 = 100. Any other type leaves the existing net price.
    /// Net value and the VAT amount (gross minus net) come straight from the line.
    /// </summary>
    private static void GetOrderSectionPrice(int priceType, FAZamowienieZamowienieWiersz orderPosition, DocumentOrderElementModel product)
    {
        int decimalPlaces = 2;

        if (product.PriceWithFourDecimals == 1)
        {
            decimalPlaces = 4;
        }
        decimal productPrie = product.PriceAfterDiscount;
        decimal productTaxRate = product.VatRate;

        orderPosition.ZamElementCenaNetto = priceType switch
        {
            1 => Decimal.Round(productPrie, decimalPlaces),
            2 => Decimal.Round(productPrie, decimalPlaces) - Decimal.Round(productPrie * (productTaxRate / (100 + productTaxRate)), decimalPlaces),
            _ => orderPosition.ZamElementCenaNetto
        };
        orderPosition.ZamElementWartoscNetto = product.NetValueInCurrency;
        orderPosition.ZamElementKwotaVAT = product.GrossValueInCurrency - product.NetValueInCurrency;
    }

    /// <summary>
    /// Fills an order line's name, index, number, unit and quantity. The rate is the document
    /// header's KursL/KursM (not per line), rounded to six places, when the document currency
    /// differs from the system currency. A split-payment line sets ElementZal15OO to 1, and EAN and
    /// CN are copied only when non-empty.
    /// </summary>
    private void NewMethodz(DokumentHaMag inputInvoice, FAZamowienieZamowienieWiersz orderLine, DocumentOrderElementModel product)
    {
        if (((CDNHeal.IWaluta)inputInvoice.Waluta).Symbol != _companyData.SystemCurrency)
        {
            orderLine.ZamElementKursWaluty = Decimal.Round(Convert.ToDecimal(inputInvoice.KursL / inputInvoice.KursM), 6);
        }

        orderLine.ZamElementNazwa = product.ProductName;
        orderLine.IndeksZam = product.ProductCode;
        orderLine.ZamElementLp = product.LineNumber.ToString();
        orderLine.ZamElementJM = product.Unit;
        orderLine.ZamElementIlosc = product.QuantityInUnits;

        if (product.SplitPay == 1)
        {
            orderLine.ElementZal15OO = 1;
        }

        if (!string.IsNullOrEmpty(product.ProductEAN))
        {
            orderLine.ZamElementEAN = product.ProductEAN;
        }

        if (!string.IsNullOrEmpty(product.CNCode))
        {
            orderLine.ZamElementKodCN = product.CNCode;
        }
    }

    /// <summary>
    /// Reads the JPK code ids attached to the document. Id 16 sets FakturaPowiazanyNabywca and id
    /// 30 sets FakturaDoParagonu, each to 1; without them the fields are left unset.
    /// </summary>
    private async Task AdvancementTags(DokumentHaMag inputInvoice, KSeFConnector.Entity.Faktura.FA3.FA invoice)
    {
        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            var items = await companyDbConnection.QueryAsync<DocumentJpkCodeModel>(
                @"select 
                DKV7_KV7ID as CodeId
            from cdn.DokKodyJPKV7 
            where DKV7_ParentTyp = 1 and DKV7_ParentID in (@invoiceId)",
                new
                {
                    invoiceId = inputInvoice.ID
                }
            );

            var itemsList = items.ToList();

            if (itemsList.Any())
            {
                if (itemsList.Exists(code => code.CodeId == 16))
                {
                    invoice.FakturaPowiazanyNabywca = 1;
                }

                if (itemsList.Exists(code => code.CodeId == 30))
                {
                    invoice.FakturaDoParagonu = 1;
                }
            }
        }
    }

    /// <summary>
    /// Collects key/value descriptions in a fixed order: the invoice description, then per-line
    /// values and line descriptions, then entries from the document's KSeF values. Returns null
    /// instead of an empty array when nothing was collected.
    /// </summary>
    private KluczWartosc[]? AdditonalDescription(DokumentHaMag inputInvoice, DocumentKsefAdditionalValuesRoot attributeKsef)
    {
        List<KluczWartosc> additionalDescriptionData = new List<KluczWartosc>();

        if (!string.IsNullOrEmpty(inputInvoice.Opis))
        {
            KluczWartosc additionDescription = new KluczWartosc
            {
                Klucz = "Opis faktury",
            };
            var description = inputInvoice.Opis;
            // Limits the invoice description to its first 256 characters.
            if (description != null && description.Length > 256)
            {
                description = description.Substring(0, 256);
            }
            additionDescription.Wartosc = description;

            additionalDescriptionData.Add(additionDescription);
        }

        GetInvoiceLinesDescription(inputInvoice, additionalDescriptionData);
        var additionalDescriptions = DocumentMetadataMapper.DescriptionsFromAdditionalValues(attributeKsef);
        additionalDescriptionData.AddRange(additionalDescriptions);

        if (additionalDescriptionData.Count > 0)
        {
            return additionalDescriptionData.ToArray();
        }

        return null;
    }

    /// <summary>
    /// For each element, first appends entries derived from its KSeF values and line number. Then,
    /// if it has a description, it appends one entry whose key is "Opis pozycji " plus the product
    /// name and whose value is the description. Key and value are each cut to 256 characters.
    /// </summary>
    private static void GetInvoiceLinesDescription(DokumentHaMag inputInvoice, List<KluczWartosc> additionalDescription)
    {
        foreach (IElementHaMag element in inputInvoice.Elementy)
        {
            List<KluczWartosc> additionalDataFromAttributeKsef = DocumentMetadataMapper.AdditonalValuesForInvoiceLineItem(element?.KSeFWartosci, element!.Lp);
            additionalDescription.AddRange(additionalDataFromAttributeKsef);

            if (!string.IsNullOrEmpty(element!.TowarOpis))
            {
                KluczWartosc lineAdditionalData = new KluczWartosc
                {
                    NrWiersza = element.Lp.ToString(),
                };
                string line = "Opis pozycji " + element.TowarNazwa;
                if (line.Length > 256)
                {
                    line = line.Substring(0, 256);
                }
                lineAdditionalData.Klucz = line;

                string lineDescription = element.TowarOpis;
                if (lineDescription.Length > 256)
                {
                    lineDescription = lineDescription.Substring(0, 256);
                }
                lineAdditionalData.Wartosc = lineDescription;

                additionalDescription.Add(lineAdditionalData);
            }
        }
    }

    /// <summary>
    /// Only the two sales-order-related kinds get referenced numbers. The database function returns
    /// a comma-separated string for type 306, and it is split without trimming, so "A, B" yields
    /// "A" and " B". An empty or null result gives null. This query runs synchronously.
    /// </summary>
    private string[]? ReferencedDocumentNumber(DokumentHaMag inputInvoice)
    {
        if (inputInvoice.Rodzaj != (int)DocumentKind.SalesInvoiceSORelease && inputInvoice.Rodzaj != (int)DocumentKind.SalesInvoiceSalesOrder)
        {
            return null;
        }

        using (IDbConnection companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
        {
            string items = companyDbConnection.ExecuteScalar<string>(
                @" select [CDN].[TrNNumeryDokSkoj] (@transactionId,306)",
               new { transactionId = inputInvoice.ID }
            ) ?? string.Empty;

            if (items.Length > 0)
            {
                return items.Split(',');
            }

            return null;
        }
    }
}
