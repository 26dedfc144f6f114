/*
 * Builds the advance-invoice references and the settled partial advances for a KSeF invoice
 * export. MapCashAdvances chooses the source by document kind. For an advance invoice it queries
 * the company database for earlier related advance invoices. For any other kind it copies the
 * lists already loaded into InvoiceDataSet. Each advance-invoice reference carries either its KSeF
 * number or its full document number, never both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers;

public class CashAdvanceMapper
{
    private readonly IOptimaDbConnectionFactory _dbConnectionFactory;
    public CashAdvanceMapper(IOptimaDbConnectionFactory dbConnectionFactory)
    {
        _dbConnectionFactory = dbConnectionFactory;
    }

    /// <summary>
    /// Always returns two arrays that may be empty but are never null. The second array is filled
    /// only on the non-advance-invoice path, so an advance invoice never reports settled partial
    /// advances.
    /// </summary>
    public async Task<(FakturaZaliczkowa[], ZaliczkaCzesciowa[])> MapCashAdvances(
        InvoiceDataSet invoiceData, 
        DocumentHeaderModel documentHeaderModel)
    {
        var cashAdvances = new List<FakturaZaliczkowa>();
        var settledCashAdvances = new List<ZaliczkaCzesciowa>();

        
        if (documentHeaderModel.DocumentKind == (int)DocumentKind.SalesInvoiceAdvanceInvoice)//full cash advance
        {
            var advanceInvoice = await MapFullCashAdvances(documentHeaderModel);
            cashAdvances.AddRange(advanceInvoice);
        }
        else
        {
            cashAdvances.AddRange(MapSimpleCashAdvances(invoiceData));
            settledCashAdvances.AddRange(MapSimpleSettlementCashAdvances(invoiceData));
        }

        return (cashAdvances.ToArray(), settledCashAdvances.ToArray());
    }

    /// <summary>
    /// Opens its own company connection on each call and disposes it on return. The query is keyed
    /// on the header's TransactionId.
    /// </summary>
    async private Task<List<FakturaZaliczkowa>> MapFullCashAdvances(DocumentHeaderModel documentHeaderModel)
    {
        var cashAdvances = new List<FakturaZaliczkowa>();
        using var connection = _dbConnectionFactory.CreateCompanyConnection();
        // Follows two hops of TraNagRelacje from the current document to another document. It
        // keeps only documents with a lower id and the fixed kind code. It drops any that already
        // have a TraFakZaliczkowe row with TrZ_Uwzgledniac = 1 on a document whose TrN_Bufor is
        // not -1.
        var results = (await connection.QueryAsync<DocumentCashAdvanceModel>(
            @"SELECT 
                FPF.TrN_NumerPelny as FullDocumentNumber, 
                FPF.TrN_NrKSeF as KSeFNumber
			FROM CDN.TraNagRelacje REL
			LEFT JOIN CDN.TraNagRelacje REL1  ON REL1.TrR_TRNID = REL.TrR_FAId  AND REL1.TrR_TrNTyp IN(320) AND REL1.TrR_FaTyp IN(302)
			LEFT JOIN CDN.TraNag FPF ON FPF.TrN_TrNID = REL1.TrR_FAId
			WHERE @invoiceId = REL.TrR_TrNId  AND REL.TrR_TrNTyp IN(302) AND REL.TrR_FaTyp IN(320)
			and FPF.TrN_TrNID < @invoiceId and FPF.TrN_Rodzaj = 302200
			and not exists(select * from CDN.TraFakZaliczkowe  join cdn.tranag fin on TrZ_TrNID = fin.Trn_TrnId  where TrZ_Uwzgledniac = 1 and TrZ_FZID = FPF.Trn_TrnId  and fin.TrN_Bufor != -1)", new{invoiceId = documentHeaderModel.TransactionId})).ToList();
        if (results.Any())
        {
            foreach (var result in results)
            {
                var cashAdvance = new FakturaZaliczkowa();
                var ksefNumber = result.KSeFNumber;
                // A non-empty KSeF number wins. Only when it is null or empty does the full
                // document number go into NrFaZaliczkowej, so exactly one of the two fields is
                // set.
                if (!string.IsNullOrEmpty(ksefNumber))
                    cashAdvance.NrKSeFFaZaliczkowej = ksefNumber;
                else cashAdvance.NrFaZaliczkowej = result.FullDocumentNumber;
                cashAdvances.Add(cashAdvance);
            }
        }

        return cashAdvances;
    }

    private static List<FakturaZaliczkowa> MapSimpleCashAdvances(InvoiceDataSet invoiceData)
    {
        var cashAdvances = new List<FakturaZaliczkowa>();
        // A null or empty list yields an empty result rather than an exception.
        if (invoiceData.DocumentCashAdvances==null ||!invoiceData.DocumentCashAdvances.Any())
            return cashAdvances;
        foreach (var fakturaZaliczkowa in invoiceData.DocumentCashAdvances)
        {
            var advance = new FakturaZaliczkowa();
            var ksefNumber = fakturaZaliczkowa.KSeFNumber;
            if (!string.IsNullOrEmpty(ksefNumber))
                advance.NrKSeFFaZaliczkowej = ksefNumber;
            else advance.NrFaZaliczkowej = fakturaZaliczkowa.FullDocumentNumber;
            cashAdvances.Add(advance);
        }

        return cashAdvances;
    }

    /// <summary>
    /// Each settled advance keeps its document date as P_6Z and its amount as P_15Z, in the order
    /// the input list gives them.
    /// </summary>
    private static List<ZaliczkaCzesciowa> MapSimpleSettlementCashAdvances(InvoiceDataSet invoiceData)
    {
        var cashAdvances = new List<ZaliczkaCzesciowa>();
        if (invoiceData.DocumentSettledCashAdvances==null ||!invoiceData.DocumentSettledCashAdvances.Any())
            return cashAdvances;
        foreach (var fakturaZaliczkowa in invoiceData.DocumentSettledCashAdvances)
        {
            var advance = new ZaliczkaCzesciowa
            {
                P_6Z = fakturaZaliczkowa.DocumentDate, P_15Z = fakturaZaliczkowa.Amount
            };
            // The rate is written only when the pair is not 1/1, and it is rounded to six places.
            // For example, a numerator of 432.15 over a denominator of 100 gives 4.3215. With 1/1,
            // KursWalutyZW keeps its default.
            if (fakturaZaliczkowa.ExchangeRateNumerator!=1||fakturaZaliczkowa.ExchangeRateDenominator!=1)
                advance.KursWalutyZW = Math.Round(fakturaZaliczkowa.ExchangeRateNumerator / fakturaZaliczkowa.ExchangeRateDenominator, 6);
            cashAdvances.Add(advance);
        }

        return cashAdvances;
    }
}
