/*
 * Holds the SQL Server text for exporting invoices to KSeF and recording the results, as string
 * constants that callers run with named parameters such as @invoiceId, @transactionId or
 * @relatedDocumentId. The read queries collect the header, lines, VAT rows, attributes, advances,
 * payments, parties and company stamp of a document from the cdn tables. The write statements go
 * back to the same TraNag row. UpdateInvoiceStatus sets TrN_KSeFStatusId to 1,
 * UpdateInvoiceStatusAfterUpo sets it to 2, and UpdateInvoiceStatusAfterFailedUpo resets it to 0.
 * SaveInvoiceXml and SaveVerificationUrls store data that GetInvoiceXml and GetVerificationUrls
 * later read back.
 */
namespace Optima.Core.KSeF.Exports.Resources;

/// <summary>
/// The constants carry no logic of their own. Each column alias gives the property name a result
/// row is read under, so renaming an alias changes the shape of the result.
/// </summary>
public static class InvoiceDataSqlQueries
{
    /// <summary>
    /// Reads one invoice header by id. TrN_TrNID is returned twice, as DocumentId and as
    /// TransactionId, so both hold the same value. Each contractor join also requires its party
    /// type to equal 1. When TrN_PodmiotTyp or TrN_OdbiorcaTyp has any other value, the header row
    /// is still returned, but ContractorGLN, ContractorEORI, RecipientGLN and RecipientInternalId
    /// come back null.
    /// </summary>
    public const string GetDocumentHeader = @"
            SELECT 
                TrN_TrNID as DocumentId,
                TrN_TrNId as TransactionId,
                TrN_TypDokumentu as DocumentType,
                TrN_Rodzaj as DocumentKind,
                TrN_Korekta as CorrectionType,
                TrN_NumerPelny as FullDocumentNumber,
                TrN_DataWys as IssueDate,
                TrN_DataOpe as OperationDate,
                TrN_Termin as PaymentDeadline,
                TrN_RazemBruttoWal as TotalGrossAmountInCurrency,
                TrN_Waluta as CurrencyCode,
                TrN_KursL as ExchangeRateNumerator,
                TrN_KursM as ExchangeRateDenominator,
                TrN_Export as ExportTransactionType,
                TrN_Finalny as IsFinalCustomer,
                TrN_TypNB as PriceType,
                TrN_PodmiotTyp as PayerEntityType,
                TrN_PodID as PayerEntityId,
                TrN_PodNazwa1 as PayerName1,
                TrN_PodNazwa2 as PayerName2,
                TrN_PodNazwa3 as PayerName3,
                TrN_PodWojewodztwo as PayerState,
                TrN_PodPowiat as PayerCounty,
                TrN_PodGmina as PayerMunicipality,
                TrN_PodUlica as PayerStreet,
                TrN_PodNrDomu as PayerHouseNumber,
                TrN_PodNrLokalu as PayerApartmentNumber,
                TrN_PodMiasto as PayerCity,
                TrN_PodKodPocztowy as PayerPostalCode,
                TrN_PodPoczta as PayerPostOffice,
                TrN_PodNipKraj as PayerTaxIdCountryCode,
                TrN_PodNipE as PayerTaxId,
                TrN_OdbiorcaTyp as RecipientEntityType,
                TrN_OdbID as RecipientEntityId,
                TrN_OdbNazwa1 as RecipientName1,
                TrN_OdbNazwa2 as RecipientName2,
                TrN_OdbNazwa3 as RecipientName3,
                TrN_OdbWojewodztwo as RecipientState,
                TrN_OdbPowiat as RecipientCounty,
                TrN_OdbGmina as RecipientMunicipality,
                TrN_OdbUlica as RecipientStreet,
                TrN_OdbNrDomu as RecipientHouseNumber,
                TrN_OdbNrLokalu as RecipientApartmentNumber,
                TrN_OdbMiasto as RecipientCity,
                TrN_OdbKodPocztowy as RecipientPostalCode,
                TrN_OdbPoczta as RecipientPostOffice,
                TrN_OdbNipKraj as RecipientTaxIdCountryCode,
                TrN_OdbNipE as RecipientTaxId,
                TrN_OdbTelefon as RecipientPhone,
                TrN_OdbEmail as RecipientEmail,
                TrN_FPlId as PaymentFormId,
                TrN_KSeFFPLId as KSeFPaymentFormId,
                TrN_ZwrId as RelatedDocumentId,
                TrN_FVMarza as IsMarginInvoice,
                TrN_FVMarzaRodzaj as MarginInvoiceType,
                TrN_SplitPay as SplitPaymentMethod,
                TrN_Opis as Description,
                TrN_KorektaZTytulu as CorrectionReason,
                TrN_KSFDataPoczatkowaOkresu as KSeFInvoicePeriodStart,
                TrN_KSFDataKoncowaOkresu as KSeFInvoicePeriodEnd,
                TrN_KSeFWartosci as KSeFAdditionalValues,
                Podmiot.Knt_GLN as ContractorGLN,
                Podmiot.Knt_IdSisc as ContractorEORI,
                Odbiorca.Knt_GLN as RecipientGLN,
            	Odbiorca.Knt_IdWewnetrzny as RecipientInternalId
            FROM cdn.tranag 
            LEFT JOIN cdn.Kontrahenci Podmiot ON TrN_PodId = Podmiot.Knt_KntId AND TrN_PodmiotTyp = 1 
            LEFT JOIN cdn.Kontrahenci Odbiorca ON TrN_OdbId = Odbiorca.Knt_KntId AND TrN_OdbiorcaTyp = 1 
            WHERE trn_trnid = @invoiceId";

    /// <summary>
    /// Returns the invoice's own lines and leaves out rows whose TrE_Kaucja is not 0. The relation
    /// join only matches when the invoice's TrN_Rodzaj is 302200 or 302202 and the relation type is
    /// 320. Related lines are then paired on equal TrE_LpPow. When no related line matches, ISNULL
    /// turns ProformaElementPrice and ProformaElementQuantity into 1 rather than null. For example,
    /// a line with no related document reads price 1 and quantity 1. GTU and procedure codes are
    /// looked up separately in KodyJPKV7 and are null when the line has no code id.
    /// </summary>
    public const string GetDocumentElement = @"select 
                -- Line Information
                FAElem.TrE_Lp as LineNumber,
                
                -- Product Information
                FAElem.TrE_TwrNazwa as ProductName,
                FAElem.TrE_TwrEAN as ProductEAN,
                FAElem.TrE_TwrKod as ProductCode,
                FAElem.TrE_TwrOpis as ProductDescription,
                FAElem.TrE_TwrTyp as ProductType,
                FAElem.TrE_TwrSWW as ProductPKWIU,
                
                -- VAT Information
                FAElem.TrE_Stawka as VATRate,
                FAElem.TrE_Flaga as VATFlag,
                
                -- Pricing Information
                FAElem.TrE_Cena0WD as InitialPriceInDocCurrency,
                FAElem.TrE_CenaWWD as TransactionPriceInDocCurrency,
                
                -- Quantity and Units
                FAElem.TrE_Jm as Unit,
                FAElem.TrE_IloscJM as QuantityInPrintedUnits,
                FAElem.TrE_IloscJMKW as QuantityInPrintedUnitsForCorrection,
                
                -- Values
                FAElem.TrE_WartoscNettoWal as NetValueInCurrency,
                FAElem.TrE_WartoscBruttoWal as GrossValueInCurrency,
                
                -- Special Properties
                FAElem.TrE_KodCN as CNCode,
                FAElem.TrE_SplitPay as SplitPay,
                FAElem.Tre_CenaZCzteremaMiejscami as PriceWithFourDecimals,
                
                -- KSeF based properties
                Gdu.KV7_Kod as GTUCode,
                Procedura.KV7_Kod as ProcedureCode,
                
                -- Related Document Fields from FPF
                ISNULL(FPFELEM.TrE_CenaWWD,1) as ProformaElementPrice,
                ISNULL(FPFELEM.Tre_IloscJM,1) as ProformaElementQuantity,
                
                FAElem.TrE_KSeFWartosci as KSeFAdditionalValues
                
			from cdn.traelem FAElem 
    		left join cdn.towary on FAElem.Tre_TwrId = Twr_TwrId
	        left join CDN.TraNag FA on FAElem.TrE_TrNId = FA.TrN_TrNID
	        left join cdn.KodyJPKV7 Gdu on FAElem.TrE_KSeFKodGTU = Gdu.KV7_KV7ID
			left join cdn.KodyJPKV7 Procedura on FAElem.TrE_KSeFProcedura = Procedura.KV7_KV7ID
	        left join CDN.TraNagRelacje on TrR_FaId = FAElem.tre_trnid and TrR_TrNTyp = 320 and FA.TrN_Rodzaj IN(302200,302202)
	        left join CDN.TraNag FPF on FPF.TrN_TrNID = TrR_TRNID
	        left join CDN.TraElem FPFELEM on TrR_TRNID = FPFELEM.TrE_TrNID and FAElem.TrE_LpPow = FPFELEM.TrE_LpPow 
			where FAElem.tre_trnid in (@invoiceId) and FAElem.TrE_Kaucja = 0";

    /// <summary>
    /// Returns every TrV row of the document, whatever its TrV_Typ, so one VAT rate can appear in
    /// more than one row. RecordType is returned so these rows can be told apart. VatAmountPln and
    /// VatAmountInCurrency come from separate columns, and no conversion is done here.
    /// </summary>
    public const string GetDocumentVat = @"
            SELECT 
                TrV_Stawka as VatRate,
                TrV_Flaga as VatRateFlag,
                TrV_NettoWal as NetAmountInCurrency,
                TrV_Vat as VatAmountPln,
                TrV_VatWal as VatAmountInCurrency,
                TrV_Typ as RecordType
            FROM cdn.travat 
            WHERE trv_trnid in (@invoiceId)";

    /// <summary>
    /// Returns the document's attributes as code and text-value pairs. Only DAt_WartoscTxt is read,
    /// so any attribute value kept in another column is not included.
    /// </summary>
    public const string GetDocumentAttributes = @"
            SELECT 
                Dat_Kod as AttributeCode,
                DAt_WartoscTxt as AttributeValue
            FROM cdn.DokAtrybuty 
            WHERE dat_trnid in (@invoiceId)";

    /// <summary>
    /// Lists advance documents counted for the invoice, meaning TrZ_Uwzgledniac = 1. DISTINCT
    /// collapses duplicate number and KSeF-number pairs. Because of the LEFT JOIN, KSeFNumber is
    /// null when TrZ_FZID matches no TraNag row.
    /// </summary>
    public const string GetCashAdvances = @"
            SELECT DISTINCT 
                TrZ_NumerPelny as FullDocumentNumber, 
                TrN_NrKSeF as KSeFNumber 
            FROM CDN.TraFakZaliczkowe 
            LEFT JOIN CDN.TraNag on TrN_TrNID = TrZ_FZID 
            WHERE TrZ_Uwzgledniac = 1 and TrZ_TrNID in (@invoiceId)";

    /// <summary>
    /// Returns no rows unless the invoice's TrN_Rodzaj is 302200. The invoice is the TrR_TrNId side
    /// of a relation with TrR_TrNTyp 302 and TrR_FaTyp 320, and the related document is read
    /// through TrR_FaID. If a 302200 invoice has no such relation, the left joins still yield one
    /// row, with all three columns null.
    /// </summary>
    public const string GetOrderInformation = @"
            SELECT 
                FPF.TrN_RazemBruttoWal as OrderGrossAmount,
                FPF.TrN_TypNB as PriceType,
                FPF.TrN_Export as ExportType
            FROM CDN.TraNag FA 
            LEFT JOIN CDN.TraNagRelacje REL on FA.trn_trnid = REL.TrR_TrNId AND REL.TrR_TrNTyp IN (302) AND REL.TrR_FaTyp IN (320)
            LEFT JOIN CDN.TraNag FPF on FPF.TrN_TrNId = REL.TrR_FaID
            WHERE FA.TrN_Rodzaj = 302200 AND FA.TrN_TrNID in (@invoiceId)";

    /// <summary>
    /// Returns the lines of the document related to the invoice, not the invoice's own lines. The
    /// relation is followed the opposite way from GetOrderInformation: the line's document is
    /// TrR_FAId and the invoice is TrR_TrNID. The WHERE filter on FA drops every line that has no
    /// matching 302200 invoice, so those left joins act as inner joins.
    /// </summary>
    public const string GetOrderElements = @"SELECT 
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
	        where  FA.TrN_Rodzaj = 302200 and FA.TrN_TrNId in (@invoiceId)";

    /// <summary>
    /// Returns the invoice's bank events (BZd_DokumentTyp = 1). The payment form, bank account and
    /// bank name are inner joins, so an event missing any of them is left out. In the derived
    /// table, each UNION ALL branch aggregates without GROUP BY and gives exactly one row. The
    /// first branch takes the latest BZp_DataDok among settlements against bank records (type 2).
    /// The second takes the latest BRK_DataDok among settlements against other events. The outer
    /// select then takes the maximum of both dates and both ids.
    /// </summary>
    public const string GetPayments = @"Select 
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
            where Bnk.BZd_DokumentTyp = 1 AND Bnk.BZd_DokumentID in (@invoiceId)";

    /// <summary>
    /// Returns only the ids of the JPK codes linked to the document, with DKV7_ParentTyp 1 as the
    /// parent type. Callers get no code text from this query.
    /// </summary>
    public const string GetJpkCodes = @"select 
                DKV7_KV7ID as CodeId
            from cdn.DokKodyJPKV7 
            where DKV7_ParentTyp = 1 and DKV7_ParentID in (@invoiceId)";

    /// <summary>
    /// Returns advance settlements for the invoice. Each row pairs a bank event of the invoice
    /// (left side, type 1) with a bank record (right side, type 2) where BRK_Zaliczka = 1. The
    /// record's date must be on or before the invoice's operation date and have the same MONTH
    /// value. The exchange rate comes from the bank record, not from the invoice.
    /// </summary>
    public const string GetSettledCashAdvances = @"select 
                TrN_TrNID as TransactionId,
                BZP_DataDok as DocumentDate,
                BRK_Kwota as Amount,
                BZP_KursL as ExchangeRateNumerator,
                BZP_KursM as ExchangeRateDenominator
			from CDN.BnkRozKwoty 
    		join cdn.BnkZdarzenia on BRK_LDokID = BZd_BZdID 
    		join cdn.TraNag on BZd_DokumentID = TrN_TrNID 
    		join cdn.BnkZapisy on BRK_PDokID = BZp_BZpID 
			where BRK_LDokTyp = 1 
		        and BRK_PDokTyp = 2 
		        and BZd_DokumentTyp = 1 
		        and BRK_Zaliczka = 1 
		        and BZp_DataDok <= TrN_DataOpe 
		        and MONTH(BZp_DataDok) = MONTH(TrN_DataOpe) 
				and TrN_TrNID in (@invoiceId)";

    /// <summary>
    /// Returns 1 in two cases, and only when trn_export is not 10. The first case is when the
    /// configuration value named in the query, valid for the operation date, casts to 2. The key's
    /// period runs from CFK_OkresOd inclusive to CFK_OkresDo exclusive. The second case is when
    /// TrN_MetodaKasowa is greater than 0. Otherwise it returns 2. If no configuration row matches,
    /// the subquery yields null and the first WHEN is false. If more than one row matches, SQL
    /// Server raises an error for the scalar subquery.
    /// </summary>
    public const string IsCashBasis = @"select case when(SELECT  CAST(CFW_Wartosc AS INT)
			FROM CDN.CfgWartosci left outer join CDN.CfgKlucze ON(CFW_CfkId = CFK_CfkId)
			WHERE CFK_Nazwa = 'Metoda rozliczania VAT' and CFK_OkresOd <= TrN_DataOpe and CFK_OkresDo > TrN_DataOpe) = 2  and trn_export<> 10 then 1
			when TrN_MetodaKasowa > 0  and trn_export<> 10 then 1
			else 2
			end
			from cdn.tranag where trn_trnid = @transactionId";

    public const string CashAdvanceValueBeforeInvoiceCorrection = @"select TrN_RazemBruttoWal from cdn.tranag where trn_trnid = @relatedDocumentId";

    /// <summary>
    /// COUNT of a column skips nulls, so only advance rows with TrZ_Uwzgledniac = 1 and a non-null
    /// TrZ_NumerPelny are counted. With none, the result is 0 rather than null.
    /// </summary>
    public const string CashAdvanceInvoicesCount = @"SELECT count(TrZ_NumerPelny) from CDN.TraFakZaliczkowe where TrZ_Uwzgledniac = 1 and TrZ_TrNID = @relatedDocumentId";

    public const string DocumentRelatedLiabilities = @"select count(*) from CDN.BnkRozKwoty 
			join cdn.BnkZdarzenia on BRK_LDokID = BZd_BZdID 
    		join cdn.TraNag on BZd_DokumentID = TrN_TrNID 
    		join cdn.BnkZapisy on BRK_PDokID = BZp_BZpID 
            where BRK_LDokTyp = 1 
                and BRK_PDokTyp = 2 
                AND BZd_DokumentTyp = 1 
                AND BRK_Zaliczka = 1 
                AND BZp_DataDok <= TrN_DataOpe 
                AND MONTH(BZp_DataDok) = MONTH(TrN_DataOpe) 
            	AND TrN_TrNID = @relatedDocumentId";

    /// <summary>
    /// Returns the single scalar result of the database function TrNNumeryDokSkoj, called with the
    /// transaction id and 306.
    /// </summary>
    public const string RelatedDocumentNumbers = @" select [CDN].[TrNNumeryDokSkoj] (@transactionId,306)";

    /// <summary>
    /// Follows relations where the given transaction is TrR_TrNId and reads the document at
    /// TrR_FaId. Because of the LEFT JOIN, a relation whose target is missing still yields a row
    /// with null date and numbers.
    /// </summary>
    public const string GetRelatedDocumentsNumbersAndDate = @"select 
                TrN_DataWys as IssueDate,
                TrN_NumerPelny as FullDocumentNumber, 
                TrN_NrKSeF as KSeFNumber
			FROM cdn.tranagrelacje
			left join cdn.tranag on trn_trnid = trr_faid
			where TrR_TrNId = @transactionId";

    /// <summary>
    /// Returns the single scalar result of the database function TrNDatyKorektJPK for the
    /// transaction.
    /// </summary>
    public const string InvoiceCorrectionDate = @" select [CDN].[TrNDatyKorektJPK] (@transactionId)";

    /// <summary>
    /// Reads the number, issue date and KSeF number of one document by id. No row comes back for an
    /// unknown id.
    /// </summary>
    public const string GetDocumentNumbersAndDate = @"select 
                FAORG.TrN_NumerPelny as FullDocumentNumber,
                FAORG.TrN_DataWys as IssueDate, 
                FAORG.TrN_NrKSeF as KSeFNumber
			from cdn.tranag FAORG 
			where FAORG.trn_trnid = @invoiceId";

    /// <summary>
    /// Walks two relations. The first goes from the invoice (TrNTyp 302, FaTyp 320) to an
    /// intermediate document. The second goes from that document (TrNTyp 320, FaTyp 302) to an
    /// advance. An advance is kept only if its TrN_Rodzaj is 302200 and its id is lower than the
    /// invoice's. The NOT EXISTS also drops any advance already counted (TrZ_Uwzgledniac = 1) by a
    /// document whose TrN_Bufor is not -1. The WHERE filter on FPF turns these left joins into
    /// inner joins.
    /// </summary>
    public const string GetCashAdvancesNumbersAndDate = @"SELECT 
                FPF.TrN_NumerPelny as FullDocumentNumber, 
                FPF.TrN_NrKSeF as KSeFNumber
			FROM CDN.TraNagRelacje REL
			LEFT JOIN CDN.TraNagRelacje REL1  ON REL1.TrR_TRNID = REL.TrR_FAId  AND REL1.TrR_TrNTyp IN(320) AND REL1.TrR_FaTyp IN(302)
			LEFT JOIN CDN.TraNag FPF ON FPF.TrN_TrNID = REL1.TrR_FAId
			WHERE @invoiceId = REL.TrR_TrNId  AND REL.TrR_TrNTyp IN(302) AND REL.TrR_FaTyp IN(320)
			and FPF.TrN_TrNID < @invoiceId and FPF.TrN_Rodzaj = 302200
			and not exists(select * from CDN.TraFakZaliczkowe  join cdn.tranag fin on TrZ_TrNID = fin.Trn_TrnId  where TrZ_Uwzgledniac = 1 and TrZ_FZID = FPF.Trn_TrnId  and fin.TrN_Bufor != -1)";

    /// <summary>
    /// Returns the payment form's name, or no row when the id does not exist.
    /// </summary>
    public const string GetPaymentMethods = "select FPl_Nazwa from cdn.FormyPlatnosci where FPl_FPlId = @paymentFormId";

    /// <summary>
    /// Reads one contractor by id. Unlike the header query, this does not check any party type.
    /// </summary>
    public const string GetContractors = @"select 
                Knt_KntId as ContractorId,
                Knt_Nazwa1 as Name1,
                Knt_Nazwa2 as Name2, 
                Knt_Nazwa3 as Name3,
                Knt_NipKraj as TaxIdCountry,
                Knt_NipE as TaxId,
                Knt_Wojewodztwo as Voivodeship,
                Knt_Powiat as County,
                Knt_Gmina as Municipality,
                Knt_Ulica as Street,
                Knt_NrDomu as HouseNumber,
                Knt_NrLokalu as ApartmentNumber,
                Knt_Miasto as City,
                Knt_KodPocztowy as PostalCode,
                Knt_Poczta as PostOffice,
                Knt_GLN as GLN,
                Knt_IdSisc as EORI,
                Knt_Telefon1 as Phone,
                Knt_Email as Email,
                Knt_IdWewnetrzny as InternalId
            from cdn.kontrahenci where knt_kntid = @contractorId";

    /// <summary>
    /// Reads the company stamp row with PC_Aktualna = 1. The three name parts are joined with
    /// single spaces, with nulls turned into empty strings. RTRIM removes trailing spaces only. For
    /// example, 'ABC', null, null gives 'ABC', but 'A', null, 'C' gives 'A  C' with two spaces.
    /// SystemCurrency is always the literal 'PLN'.
    /// </summary>
    public const string GetCompanyStampData = @"
            SELECT 
                PC_Email AS Email,
                PC_Telefon AS Phone,
                PC_NipE AS StampTaxId,
                PC_NipKraj AS CompanyTaxIdCountryCode,
                RTRIM(ISNULL(PC_Nazwa1, '') + ' ' + ISNULL(PC_Nazwa2, '') + ' ' + ISNULL(PC_Nazwa3, '')) AS StampFullName,
                PC_KrajISO AS StampAddressCountryCode,
                PC_Wojewodztwo AS StampAddressVoivodeship,
                PC_Powiat AS StampAddressCounty,
                PC_Gmina AS StampAddressMunicipality,
                PC_Miasto AS StampAddressCity,
                PC_Ulica AS StampAddressStreet,
                PC_NrDomu AS StampAddressHouseNumber,
                PC_NrLokalu AS StampAddressApartmentNumber,
                PC_KodP AS StampAddressPostalCode,
                PC_Poczta AS StampAddressPostOffice,
                'PLN' AS SystemCurrency,
                PC_PUESC AS EORI,
                PC_BDO AS BDO,
                PC_Regon AS REGON,
                PC_KRS_Numer AS KRSNumber,
                PC_ILNGLNWlasny AS GLN
            FROM [CDN].[Pieczatki]
            WHERE PC_Aktualna = 1";

    /// <summary>
    /// Returns the same column aliases as GetCompanyStampData, so both results have the same shape.
    /// The rows come from PieczatkiJS instead, where PCJS_Aktualna = 1. EORI, BDO, KRSNumber and
    /// GLN are always empty strings here, and the name parts are built the same way.
    /// </summary>
    public const string GetMainLocalGovernmentUnitStampData = @"
            SELECT 
                PCJS_Email AS Email,
                PCJS_Telefon AS Phone,
                PCJS_NipE AS StampTaxId,
                PCJS_NipKraj AS CompanyTaxIdCountryCode,
                RTRIM(ISNULL(PCJS_Nazwa1, '') + ' ' + ISNULL(PCJS_Nazwa2, '') + ' ' + ISNULL(PCJS_Nazwa3, '')) AS StampFullName,
                PCJS_KrajISO AS StampAddressCountryCode,
                PCJS_Wojewodztwo AS StampAddressVoivodeship,
                PCJS_Powiat AS StampAddressCounty,
                PCJS_Gmina AS StampAddressMunicipality,
                PCJS_Miasto AS StampAddressCity,
                PCJS_Ulica AS StampAddressStreet,
                PCJS_NrDomu AS StampAddressHouseNumber,
                PCJS_NrLokalu AS StampAddressApartmentNumber,
                PCJS_KodP AS StampAddressPostalCode,
                PCJS_Poczta AS StampAddressPostOffice,
                'PLN' AS SystemCurrency,
                '' AS EORI,
                '' AS BDO,
                PCJS_Regon AS REGON,
                '' AS KRSNumber,
                '' AS GLN
            FROM CDN.PieczatkiJS
            WHERE PCJS_Aktualna = 1";

    /// <summary>
    /// Marks the invoice as sent by setting TrN_KSeFStatusId to 1. It stores the operator,
    /// environment, KSeF number and both reference numbers. The send date is the database server's
    /// GETDATE(), not a value from the caller.
    /// </summary>
    public const string UpdateInvoiceStatus = @"
            UPDATE cdn.tranag 
            SET TrN_KSeFStatusId = 1, 
                TrN_KSeFStatus = @ksefStatus,
                TrN_KSeFReferenceNumber = @invoiceRefNumber, 
                TrN_KSeFOpeID = @operatorId, 
                TrN_KSeFOpeKod = @operatorCode, 
                TrN_KSeFOpeNazwisko = @operatorSurname, 
                TrN_KSeFDataWyslania = GETDATE(), 
                TrN_KSeFTypSrodowiska = @connectionMode, 
                TrN_NrKSeF = @ksefNumber,
                TrN_KSeFSessionReferenceNumber = @invoiceSessionRefNumber
            WHERE trn_trnid = @invoiceId";

    public const string UpdateInvoiceStatusAfterUpo = @"
		    UPDATE cdn.tranag
		    SET TrN_KSeFStatusId = 2,
		        TrN_KSeFStatus = @KsefStatus,
		        TrN_NrKSeF = @KsefNumber,
		        TrN_KSeFUPOOpeID = @OperatorId,
		        TrN_KSeFUPOOpeKod = @OperatorCode,
		        TrN_KSeFUPOOpeNazwisko = @OperatorSurname,
		        TrN_KSeFDataWyslania = @InvoiceIssueDate,
		        TrN_KSeFDataOdebraniaUpo = GETDATE(),
		        TrN_KSeFDataPrzyjecia = @InvoiceAdmissionDate,
		        TrN_KSeFLinkWeryfikacyjny = 
		        CASE 
		            WHEN (ISNULL(TrN_KSeFLinkWeryfikacyjny, '') = '' OR TrN_KSeFTrybPracySystemu < 2)
		            THEN @VerificationLink
		            ELSE TrN_KSeFLinkWeryfikacyjny
		        END,
		        TrN_KSeFReferenceNumber = @InvoiceRefNumber,
		        TrN_KSeFSessionReferenceNumber = @InvoiceSessionRefNumber
		    WHERE TrN_TrNId = @InvoiceId AND TrN_Bufor != -1";

    /// <summary>
    /// Resets TrN_KSeFStatusId to 0 and clears both reference numbers. TrN_NrKSeF and the other
    /// KSeF columns are left unchanged. As after a UPO, rows whose TrN_Bufor is -1 are not updated.
    /// </summary>
    public const string UpdateInvoiceStatusAfterFailedUpo = @"
		    UPDATE cdn.tranag
		    SET TrN_KSeFStatusId = 0,
		        TrN_KSeFStatus = @ksefStatus,
		        TrN_KSeFReferenceNumber = NULL,
		        TrN_KSeFSessionReferenceNumber = NULL
		    WHERE TrN_TrNId = @invoiceId AND TrN_Bufor != -1";

    /// <summary>
    /// Uses INSERT … SELECT, so nothing is written when the invoice id does not exist. Each run
    /// adds one log row with operation type 106, subtype 0 and the description 'KSeF'.
    /// </summary>
    public const string InsertKSeFOperationLog = @"
            INSERT INTO CDN.RejestrOperacji(ROP_ObiektTyp, ROP_ObiektSubTyp, ROP_ObiektID, ROP_ObiektNazwa, ROP_Data, ROP_Operator, ROP_OperacjaTyp, ROP_Opis)
            SELECT trn_typdokumentu, 0, trn_trnid, trn_numerpelny, GETDATE(), @operatorSurname, 106, 'KSeF' 
            FROM CDN.TraNag 
            WHERE TrN_TrNId = @invoiceId";

    /// <summary>
    /// Same shape as InsertKSeFOperationLog, but with operation type 121.
    /// </summary>
    public const string InsertKSeFOperationLogAfterUpo = @"
			INSERT INTO CDN.RejestrOperacji(ROP_ObiektTyp, ROP_ObiektSubTyp, ROP_ObiektID, ROP_ObiektNazwa, ROP_Data, ROP_Operator, ROP_OperacjaTyp, ROP_Opis)
			SELECT  trn_typdokumentu, 0, trn_trnid, trn_numerpelny, GETDATE(), @operatorSurname, 121, 'KSeF' 
			FROM CDN.TraNag 
			WHERE TrN_TrNId = @invoiceId";

    /// <summary>
    /// Returns the two reference numbers under their raw column names, because no aliases are
    /// given.
    /// </summary>
    public const string GetInvoiceKsefData = @"
			SELECT 
				TrN_KSeFReferenceNumber, 
				TrN_KSeFSessionReferenceNumber 
			FROM CDN.TraNag 
			WHERE TrN_TrNID = @invoiceId";

    /// <summary>
    /// Reads the extra parties stored for the invoice in TraNagKSeFPodmioty3. The contractor join
    /// has no party-type condition, so ContractorGLN is filled whenever TKP_PodmiotId matches a
    /// Knt_KntId, and is null otherwise.
    /// </summary>
    public const string GetEntities3 = @"
			SELECT
		        TKP_TKPId as EntityId,
		        TKP_TrNId as DocumentId,
		        TKP_PodmiotTyp as EntityType,
		        TKP_PodmiotId as EntityInternalId,
		        TKP_Nazwa as Name,
		        TKP_RolaPodmiotu as EntityRole,
		        TKP_OpisRoli as RoleDescription,
		        TKP_EORI as EORI,
		        TKP_Adres as Address,
		        TKP_Udzial as Share,
		        TKP_RodzajIdentyfikatora as IdentifierType,
		        TKP_NipKraj as TaxIdCountry,
		        TKP_Nip as TaxId,
		        TKP_NrKlienta as ClientNumber,
		        Knt_GLN as ContractorGLN
		    FROM CDN.TraNagKSeFPodmioty3
		    LEFT JOIN cdn.Kontrahenci ON TKP_PodmiotId = Knt_KntId 
		    WHERE TKP_TrNId = @invoiceId";

    /// <summary>
    /// Overwrites both URLs unconditionally, unlike the CASE in UpdateInvoiceStatusAfterUpo.
    /// GetVerificationUrls reads these two columns back.
    /// </summary>
    public const string SaveVerificationUrls = @"
		    UPDATE cdn.tranag
		    SET TrN_KSeFQRCertyfikat = @certificateUrl,
		        TrN_KSeFLinkWeryfikacyjny = @invoiceUrl
		    WHERE TrN_TrNId = @invoiceId";

    public const string SaveInvoiceXml = @"
		    INSERT INTO [CDN].[DaneBinarne]
		    (
			    [DAB_MagazynDanych],
			    [DAB_Typ],
			    [DAB_TwAID],
			    [DAB_Wartosc],
			    [DAB_NazwaPliku],
			    [DAB_TS_Zal],
			    [DAB_TS_Mod],
			    [DAB_OpeModKod],
			    [DAB_OpeModNazwisko] ,
			    [DAB_OpeZalKod],
			    [DAB_OpeZalNazwisko]
		    )
		    VALUES
		    (
			    0,
			    99,
			    @invoiceId,
			    @invoiceXmlBytes,
			    '',
			    GETDATE(),
			    GETDATE(),
			    '',
			    '',
			    '',
			    ''
		    )
		";
    /// <summary>
    /// Returns the certificate URL and verification link written by SaveVerificationUrls or by
    /// UpdateInvoiceStatusAfterUpo, under their raw column names.
    /// </summary>
    public const string GetVerificationUrls = @"
			SELECT TrN_KSeFQRCertyfikat, 
			       TrN_KSeFLinkWeryfikacyjny 
			FROM cdn.tranag 
			WHERE TrN_TrNId = @invoiceId";

    /// <summary>
    /// Reads back the rows of DAB_Typ 99 written by SaveInvoiceXml. Of these it returns only the
    /// one with the highest DAB_DABID, and no row if none was saved.
    /// </summary>
    public const string GetInvoiceXml = @"
			SELECT Top 1  DAB_Wartosc 
			FROM [CDN].[DaneBinarne]
			WHERE DAB_TwAID = @invoiceId AND DAB_Typ = 99 Order BY DAB_DABID DESC";
}
