/*
 * Collects correction data for a KSeF export: the correction reason from the header, the invoices
 * being corrected and, for collective corrections, a period string. The correction type decides
 * how the corrected invoices are found. A collective correction reads all documents linked through
 * TraNagRelacje and takes the period from a database function. Any other correction type reads the
 * single original invoice referenced by RelatedDocumentId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers;

public class CorrectionMapper
{
    private readonly IOptimaDbConnectionFactory _dbConnectionFactory;
    public CorrectionMapper(IOptimaDbConnectionFactory dbConnectionFactory)
    {
        _dbConnectionFactory = dbConnectionFactory;
    }
    /// <summary>
    /// The tuple order is reason, corrected-invoice array, period. The array is null rather than
    /// empty when nothing is found.
    /// </summary>
    public async Task<(string correctionReason, KSeFConnector.Entity.Faktura.Base.FADaneFaKorygowanej[], string) > MapCorrectionData
        (DocumentHeaderModel documentHeaderModel)
    {
        // A zero or negative CorrectionType means the document is not a correction, and all three
        // values come back null.
        if (documentHeaderModel.CorrectionType <=0)
            return (null, null, null);

        string? okresFa =null;
        string? przyczynaKorekty = documentHeaderModel.CorrectionReason;

        using var connection = _dbConnectionFactory.CreateCompanyConnection();
        List<DocumentCorrectionInfoModel> periodicCorrectionInfos;
        
        if (documentHeaderModel.CorrectionType == (int)CorrectionType.CollectiveCorrection) // korekta okresowa
        {
            periodicCorrectionInfos = (await connection.QueryAsync<DocumentCorrectionInfoModel>(
                @"select 
                TrN_DataWys as IssueDate,
                TrN_NumerPelny as FullDocumentNumber, 
                TrN_NrKSeF as KSeFNumber
			FROM cdn.tranagrelacje
			left join cdn.tranag on trn_trnid = trr_faid
			where TrR_TrNId = @transactionId",new{transactionId = documentHeaderModel.TransactionId})).ToList();
            // The period comes from a database scalar function. Only an empty-string result is
            // discarded; anything else is returned as okresFa.
            var okresKorekty = await connection.ExecuteScalarAsync<string>(" select [CDN].[TrNDatyKorektJPK] (@transactionId)", new {transactionId = documentHeaderModel.TransactionId});
            if (okresKorekty != String.Empty)
            {
                okresFa = okresKorekty;
            }
        }
        else
        {
            // For the other correction types, the original document is loaded by
            // RelatedDocumentId, not by TransactionId.
            periodicCorrectionInfos = (await connection.QueryAsync<DocumentCorrectionInfoModel>(
                @"select 
                FAORG.TrN_NumerPelny as FullDocumentNumber,
                FAORG.TrN_DataWys as IssueDate, 
                FAORG.TrN_NrKSeF as KSeFNumber
			from cdn.tranag FAORG 
			where FAORG.trn_trnid = @invoiceId",new{invoiceId = documentHeaderModel.RelatedDocumentId})).ToList();
        }
        
        // When no corrected documents are found, the reason and period are still returned, with a
        // null array.
        if(!periodicCorrectionInfos.Any())
            return (przyczynaKorekty, null, okresFa);
        
        var periodicCorrection = new List<KSeFConnector.Entity.Faktura.Base.FADaneFaKorygowanej>();
        foreach (var periodicCorrectionInfo in periodicCorrectionInfos)
        {
            // A missing KSeF number becomes an empty string, while the number and issue date are
            // copied as read, even when null.
            var correction = new KSeFConnector.Entity.Faktura.Base.FADaneFaKorygowanej
            {
                NrFaKorygowanej = periodicCorrectionInfo.FullDocumentNumber,
                DataWystFaKorygowanej = periodicCorrectionInfo.IssueDate,
              NrKSeFFaKorygowanej   = periodicCorrectionInfo.KSeFNumber ?? string.Empty, 
            };
            periodicCorrection.Add(correction);
        }

        return (przyczynaKorekty, periodicCorrection.ToArray(), okresFa);

    }
}
