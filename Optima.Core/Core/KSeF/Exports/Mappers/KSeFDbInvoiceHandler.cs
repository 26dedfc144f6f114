/*
 * Loads one sales invoice and its related rows from the company database with Dapper, turns them
 * into a KSeF FA3 invoice object, and writes KSeF send results back onto the invoice header row in
 * CDN.TraNag. MapKsefInvoice first calls LoadInvoiceDataSet, which runs every query on one
 * connection, and then hands the resulting InvoiceDataSet to the entity and invoice-data mappers.
 * The status methods record the invoice's progress in TrN_KSeFStatusId: UpdateInvoiceStatus writes
 * 1 after sending, UpdateInvoiceStatusAfterUpo writes 2, and UpdateInvoiceStatusAfterFailedUpo
 * writes 0. SaveVerificationUrls stores links and an XML copy that GetVerificationUrls and
 * GetInvoiceXml read back later. Each public method opens its own connection and disposes it
 * before returning.
 */
using Dapper;
using KSeFConnector.Entity.Enums;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Abstractions;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Mappers.Base;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using Optima.Core.KSeF.Offline.Dto;
using Optima.Results;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using IFaktura = KSeFConnector.Entity.Faktura.IFaktura;

namespace Optima.Core.KSeF.Exports.Mappers
{
    /// <summary>
    /// Serves as the invoice mapper for DbInvoiceDto input and also as the handler that persists
    /// KSeF results. Both roles go through the same company connection factory.
    /// </summary>
    public class KSeFDbInvoiceHandler : KSeFInvoiceBaseMapper, IKSeFDbInvoiceHandler, IKSeFInvoiceMapper<DbInvoiceDto>
    {
	    
        /// <summary>
        /// The four mapper fields are built in the constructor rather than injected. Each one fills
        /// one section of the FA3 invoice.
        /// </summary>
        private readonly IssuerEntityMapper _issuerEntityMapper;
        private readonly BuyerEntityMapper _buyerEntityMapper;
        private readonly PayerRecipientMapper _payerRecipientMapper;
        private readonly InvoiceDataMapper _invoiceDataMapper;
        /// <summary>
        /// Supplies the id, code and surname of the logged-in operator that the status updates
        /// record on the invoice.
        /// </summary>
        private readonly IOptimaApplication _optimaApp;
        /// <summary>
        /// Read for the custom footer text during loading, and written once a production send
        /// succeeds.
        /// </summary>
        private readonly IOptimaConfiguration _optimaConfiguration;
        /// <summary>
        /// Every public method and the two database-backed mappers create company connections from
        /// this factory.
        /// </summary>
        private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

        public KSeFDbInvoiceHandler(
            IOptimaDbConnectionFactory dbConnectionFactory,
            IOptimaConfiguration optimaConfiguration,
            IOptimaApplication optimaApp)
        {
            // The issuer and buyer mappers get no factory, so they work only from the loaded data
            // set. The payer/recipient and invoice-data mappers get the factory as well.
            _issuerEntityMapper = new IssuerEntityMapper();
            _buyerEntityMapper = new BuyerEntityMapper();
            _payerRecipientMapper = new PayerRecipientMapper(dbConnectionFactory);
            _invoiceDataMapper = new InvoiceDataMapper(dbConnectionFactory);
            _optimaApp = optimaApp;
            _optimaConfiguration = optimaConfiguration;
            _dbConnectionFactory = dbConnectionFactory;
        }
        
        /// <summary>
        /// Only input.InvoiceId is read from the input; every other value comes from the database.
        /// </summary>
        public async Task<IFaktura> MapKsefInvoice(DbInvoiceDto input)
        {
            // All source data is loaded before any mapper runs, so a missing header or missing
            // company data throws here and no partial invoice is built.
            var dataSet = await LoadInvoiceDataSet(input.InvoiceId);

            // Object initializers run in the order written, so the sections are mapped top to
            // bottom and Podmiot3 is awaited before Fa. The cast on Podmiot2 throws
            // InvalidCastException if the buyer mapper returns something that is not a
            // PodmiotNabywca. A null DocumentEntities3 or DocumentPayments reaches the mappers as
            // null because of ?.ToList(). MapFooter receives CompanyData, which already carries
            // the CustomFooter text set during loading.
            return new KSeFConnector.Entity.Faktura.FA3.Faktura
            {
                Naglowek = MapHeader(),
                Podmiot1 = _issuerEntityMapper.MapFromCompanyDataModel(dataSet.CompanyData),
                Podmiot2 = (KSeFConnector.Entity.Faktura.Base.PodmiotNabywca)_buyerEntityMapper.MapFromDocumentHeaderModel(dataSet.DocumentHeader, dataSet.DocumentEntities3?.ToList()),
                Podmiot3 = await _payerRecipientMapper.MapFromDocumentHeaderModel(dataSet.DocumentHeader, dataSet.DocumentPayments?.ToList(), dataSet.DocumentEntities3?.ToList()),
                Fa = await _invoiceDataMapper.MapFromInvoiceDataSet(dataSet),
                Stopka = MapFooter(dataSet.CompanyData)
            };
        }

        /// <summary>
        /// Records the outcome of sending the invoice. It sets TrN_KSeFStatusId to 1, stores the
        /// reference numbers from the metadata together with the KSeF number and status, and uses
        /// the server time as the send date. Unlike the UPO updates, this UPDATE has no TrN_Bufor
        /// condition.
        /// </summary>
        public async Task UpdateInvoiceStatus(KSeFInvoiceMetadata ksefInvoiceMetadata, ConnectionMode connectionMode, string ksefNumber, string ksefStatus)
        {
            // The UPDATE and the production log INSERT run on the same connection but with no
            // transaction. If the INSERT fails, the updated row stays as written and the exception
            // reaches the caller.
            using (var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // Operator data is taken when this method is called, so the logged operator is the
                // one logged in at send time.
                int operatorId = _optimaApp.GetOperatorId();
                // Akronim and Nazwisko are stored as the operator code and surname columns. The
                // surname is also written into ROP_Operator in the operation log.
                string operatorCode = _optimaApp.Login.OperatorParam.Akronim;
                string operatorSurname = _optimaApp.Login.OperatorParam.Nazwisko;

                // The WHERE clause matches a single invoice id. If no row has that id, nothing is
                // updated and no error is raised, and in production mode the log INSERT also adds
                // nothing.
                await companyDbConnection.ExecuteAsync(@"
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
            WHERE trn_trnid = @invoiceId",
                    new {
                        invoiceId = ksefInvoiceMetadata.InvoiceId, 
                        invoiceRefNumber = ksefInvoiceMetadata.InvoiceReferenceNumber, 
                        ksefNumber = ksefNumber,
                        ksefStatus = ksefStatus,
                        invoiceSessionRefNumber = ksefInvoiceMetadata.SessionReferenceNumber,
                        connectionMode = connectionMode, 
                        operatorId = operatorId, 
                        operatorCode = operatorCode, 
                        operatorSurname = operatorSurname});

                // The operation log entry and the configuration flag are written only for the
                // production environment. Other modes update the invoice row alone.
                if (connectionMode == ConnectionMode.Production)
                {
                    // Uses INSERT ... SELECT, so no log row is added when the invoice id matches
                    // no TraNag row.
                    await companyDbConnection.ExecuteAsync(@"
            INSERT INTO CDN.RejestrOperacji(ROP_ObiektTyp, ROP_ObiektSubTyp, ROP_ObiektID, ROP_ObiektNazwa, ROP_Data, ROP_Operator, ROP_OperacjaTyp, ROP_Opis)
            SELECT trn_typdokumentu, 0, trn_trnid, trn_numerpelny, GETDATE(), @operatorSurname, 106, 'KSeF' 
            FROM CDN.TraNag 
            WHERE TrN_TrNId = @invoiceId",
                        new { invoiceId = ksefInvoiceMetadata.InvoiceId, operatorSurname });

                    // This runs after the database writes have completed, so if either write
                    // throws, the flag is not set.
                    _optimaConfiguration.SetValue("KSeFWyslanoProdukcja", 1);
                }
            }
        }

        /// <summary>
        /// Records a received UPO. It sets the status id to 2, writes the KSeF number, the UPO
        /// operator, the issue date from the DTO as the send date, the admission date, and the
        /// server time as the UPO receipt date. Rows with TrN_Bufor = -1 are skipped.
        /// </summary>
        public async Task UpdateInvoiceStatusAfterUpo(InvoiceUpoStatusUpdateDto dto)
        {
            using (var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // The operator fields are filled the same way as in UpdateInvoiceStatus but go to
                // the separate TrN_KSeFUPOOpe* columns, so the sending operator's record is kept.
                int operatorId = _optimaApp.GetOperatorId();
                string operatorCode = _optimaApp.Login.OperatorParam.Akronim;
                string operatorSurname = _optimaApp.Login.OperatorParam.Nazwisko;
                // The CASE decides whether the verification link gets overwritten. With a stored
                // link "X" and TrN_KSeFTrybPracySystemu = 2, the link stays "X". With that mode at
                // 1, or with the stored link null or empty, it becomes @VerificationLink.
                // ConnectionMode is passed as a parameter, but the SQL never references it.
                await companyDbConnection.ExecuteAsync(@"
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
		    WHERE TrN_TrNId = @InvoiceId AND TrN_Bufor != -1", new { 
		            InvoiceId = dto.InvoiceId, 
		            KsefNumber = dto.KsefNumber,
		            KsefStatus = dto.KsefStatus,
		            InvoiceRefNumber = dto.InvoiceRefNumber,
		            InvoiceSessionRefNumber = dto.InvoiceSessionRefNumber,
		            InvoiceIssueDate = dto.InvoiceIssueDate,
		            InvoiceAdmissionDate = dto.InvoiceAdmissionDate,
		            ConnectionMode = dto.ConnectionMode,
		            VerificationLink = dto.VerificationLink,
		            OperatorId = operatorId,
		            OperatorCode = operatorCode,
		            OperatorSurname = operatorSurname});
                
                // Uses the same log table as the send step but with operation type 121 instead of
                // 106. The configuration flag is not set on this path.
                if (dto.ConnectionMode == ConnectionMode.Production)
                {
                    // Takes the object type, id and full number from the TraNag row itself, so the
                    // log row identifies the document even though only the id is passed.
                    await companyDbConnection.ExecuteAsync(@"
			INSERT INTO CDN.RejestrOperacji(ROP_ObiektTyp, ROP_ObiektSubTyp, ROP_ObiektID, ROP_ObiektNazwa, ROP_Data, ROP_Operator, ROP_OperacjaTyp, ROP_Opis)
			SELECT  trn_typdokumentu, 0, trn_trnid, trn_numerpelny, GETDATE(), @operatorSurname, 121, 'KSeF' 
			FROM CDN.TraNag 
			WHERE TrN_TrNId = @invoiceId",
                        new { invoiceId = dto.InvoiceId, operatorSurname });
                }
            }
        }

        /// <summary>
        /// Rolls the invoice back to status id 0 with the given status text when the UPO could not
        /// be obtained. Like the UPO update, it leaves rows with TrN_Bufor = -1 untouched.
        /// </summary>
        public async Task UpdateInvoiceStatusAfterFailedUpo(int invoiceId, string ksefStatus)
        {
            using (var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // Sets the status id back to 0 and clears both reference numbers. The KSeF number,
                // operator and dates written by earlier updates are left as they were.
                await companyDbConnection.ExecuteAsync(@"
		    UPDATE cdn.tranag
		    SET TrN_KSeFStatusId = 0,
		        TrN_KSeFStatus = @ksefStatus,
		        TrN_KSeFReferenceNumber = NULL,
		        TrN_KSeFSessionReferenceNumber = NULL
		    WHERE TrN_TrNId = @invoiceId AND TrN_Bufor != -1",
                    new { invoiceId, ksefStatus });
            }
        }

        /// <summary>
        /// Reads the two reference numbers that were stored by UpdateInvoiceStatus or
        /// UpdateInvoiceStatusAfterUpo. It returns them as metadata, presumably so the UPO can be
        /// requested again later.
        /// </summary>
        public async Task<KSeFInvoiceMetadata> GetInvoiceKsefData(int invoiceId)
        {
            using (var connection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // Uses the non-generic Dapper query, so the row is dynamic and its columns are
                // read by name below. A misspelled column name fails only at run time.
                var row = await connection.QueryFirstOrDefaultAsync(@"
			SELECT 
				TrN_KSeFReferenceNumber, 
				TrN_KSeFSessionReferenceNumber 
			FROM CDN.TraNag 
			WHERE TrN_TrNID = @invoiceId", new { invoiceId });

                // The invoice's own id is used in the metadata; only the two reference columns
                // come from the row, and either may be null.
                if (row == null)
                    throw new InvalidOperationException("Invoice not found");

                return new KSeFInvoiceMetadata(invoiceId, row.TrN_KSeFReferenceNumber, row.TrN_KSeFSessionReferenceNumber);
            }
        }


        /// <summary>
        /// Returns null or empty input unchanged. Removes only spaces and hyphens: "PL 123-456"
        /// becomes "PL123456".
        /// </summary>
        public static string RemoveWhitespacesAndHyphens(string input)
        {
            return string.IsNullOrEmpty(input) ? input : input.Replace(" ", "").Replace("-", "");
        }

        #region Database Queries

        /// <summary>
        /// Runs the invoice queries one after another on one connection, all filtered by the same
        /// invoice id. The header is read first, so a missing invoice throws "Document header not
        /// found" before any other query runs. Apart from the header and the company data, every
        /// collection may come back empty.
        /// </summary>
        internal async Task<InvoiceDataSet> LoadInvoiceDataSet(int invoiceId)
        {

            using (var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // The data set is filled in place, field by field, and returned only after the
                // company data is attached.
                var dataSet = new InvoiceDataSet();

                // The Kontrahenci joins match only when the payer or recipient type is 1, so for
                // other entity types ContractorGLN, ContractorEORI, RecipientGLN and
                // RecipientInternalId are null. TrN_TrNID is mapped into both DocumentId and
                // TransactionId.
                dataSet.DocumentHeader = await companyDbConnection.QueryFirstOrDefaultAsync<DocumentHeaderModel>(@"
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
            WHERE trn_trnid = @invoiceId", new { invoiceId }) ?? throw new InvalidOperationException("Document header not found");

                // Deposit lines (TrE_Kaucja = 0 filter) are left out. For TrN_Rodzaj 302200 or
                // 302202, each line is paired through TrE_LpPow with a line of the related
                // document of type 320. With no match, price and quantity both default to 1.
                dataSet.DocumentElements = await companyDbConnection.QueryAsync<DocumentElementModel>(@"select 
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
			where FAElem.tre_trnid in (@invoiceId) and FAElem.TrE_Kaucja = 0", new { invoiceId });

                // Reads the VAT summary rows of the invoice, one per row in cdn.travat. RecordType
                // carries TrV_Typ as stored, so any filtering by type is left to the consumer.
                dataSet.DocumentVat = await companyDbConnection.QueryAsync<DocumentVatModel>(@"
            SELECT 
                TrV_Stawka as VatRate,
                TrV_Flaga as VatRateFlag,
                TrV_NettoWal as NetAmountInCurrency,
                TrV_Vat as VatAmountPln,
                TrV_VatWal as VatAmountInCurrency,
                TrV_Typ as RecordType
            FROM cdn.travat 
            WHERE trv_trnid in (@invoiceId)", new { invoiceId }) ?? throw new InvalidOperationException("Document VAT data not found");

                // Reads the document attributes as code/value pairs, taking only the text value
                // column.
                dataSet.DocumentAttributes = await companyDbConnection.QueryAsync<DocumentAttributeModel>(@"
            SELECT 
                Dat_Kod as AttributeCode,
                DAt_WartoscTxt as AttributeValue
            FROM cdn.DokAtrybuty 
            WHERE dat_trnid in (@invoiceId)", new { invoiceId });

                // Lists the advance invoices marked with TrZ_Uwzgledniac = 1. DISTINCT drops
                // duplicate number/KSeF-number pairs. Because of the LEFT JOIN, KSeFNumber is null
                // when the advance document has no TraNag row or no KSeF number yet.
                dataSet.DocumentCashAdvances = await companyDbConnection.QueryAsync<DocumentCashAdvanceModel>(@"
            SELECT DISTINCT 
                TrZ_NumerPelny as FullDocumentNumber, 
                TrN_NrKSeF as KSeFNumber 
            FROM CDN.TraFakZaliczkowe 
            LEFT JOIN CDN.TraNag on TrN_TrNID = TrZ_FZID 
            WHERE TrZ_Uwzgledniac = 1 and TrZ_TrNID in (@invoiceId)", new { invoiceId });

                // Returns rows only when the invoice's TrN_Rodzaj is 302200. For any other kind
                // the sequence is empty.
                dataSet.DocumentOrderInfo = await companyDbConnection.QueryAsync<DocumentOrderInfoModel>(@"
            SELECT 
                FPF.TrN_RazemBruttoWal as OrderGrossAmount,
                FPF.TrN_TypNB as PriceType,
                FPF.TrN_Export as ExportType
            FROM CDN.TraNag FA 
            LEFT JOIN CDN.TraNagRelacje REL on FA.trn_trnid = REL.TrR_TrNId AND REL.TrR_TrNTyp IN (302) AND REL.TrR_FaTyp IN (320)
            LEFT JOIN CDN.TraNag FPF on FPF.TrN_TrNId = REL.TrR_FaID
            WHERE FA.TrN_Rodzaj = 302200 AND FA.TrN_TrNID in (@invoiceId)", new { invoiceId });

                // Reads the lines of the type-320 document that is linked to this invoice through
                // TraNagRelacje, using the same relation direction as the order info query above.
                // The WHERE test on FA drops every row without that link, so the result is empty
                // unless TrN_Rodzaj is 302200.
                dataSet.DocumentOrderElements = await companyDbConnection.QueryAsync<DocumentOrderElementModel>(@"SELECT 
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
	        where  FA.TrN_Rodzaj = 302200 and FA.TrN_TrNId in (@invoiceId)", new { invoiceId });

                // Only bank events of document type 1 for this invoice are read. The inner join
                // supplies the latest settlement date, either from a bank record or from a
                // compensating event. Events with no settlements get a null PaymentDate.
                dataSet.DocumentPayments = await companyDbConnection.QueryAsync<DocumentPaymentModel>(@"Select 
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
            where Bnk.BZd_DokumentTyp = 1 AND Bnk.BZd_DokumentID in (@invoiceId)", new { invoiceId });

                // Collects the ids of the JPK_V7 codes attached to the invoice. The codes
                // themselves are not resolved here.
                dataSet.DocumentJpkCodes = await companyDbConnection.QueryAsync<DocumentJpkCodeModel>(@"select 
                DKV7_KV7ID as CodeId
            from cdn.DokKodyJPKV7 
            where DKV7_ParentTyp = 1 and DKV7_ParentID in (@invoiceId)", new { invoiceId });

                // Counts only advance settlements dated on or before the operation date and in the
                // same month number. The year is not compared here.
                dataSet.DocumentSettledCashAdvances = await companyDbConnection.QueryAsync<DocumentSettledCashAdvanceModel>(@"select 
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
				and TrN_TrNID in (@invoiceId)", new { invoiceId });

                // Reads the extra parties stored for the invoice, with role, share and
                // identifiers. Knt_GLN is null when TKP_PodmiotId matches no contractor. The buyer
                // and payer/recipient mappers receive this list.
                dataSet.DocumentEntities3 = await companyDbConnection.QueryAsync<DocumentEntity3Model>(@"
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
		    WHERE TKP_TrNId = @invoiceId", new { invoiceId });

                // The company header is read through the same connection before the footer text
                // from configuration is attached to it. Loading stops with an exception when
                // neither stamp table has a current row.
                dataSet.CompanyData = await GetCompanyDataAsync(companyDbConnection) ?? throw new InvalidOperationException("Company data not found");
                // GetValueOrDefault gives the string default when the key is missing, so
                // CustomFooter can be null. It is set after the null check above, so CompanyData
                // is never null at this point.
                dataSet.CompanyData.CustomFooter = _optimaConfiguration.GetValueOrDefault<string>("WydrFiP_Opis2");
                // The connection is disposed when this return leaves the using block. Every query
                // has already been awaited, so no further reads happen on it.
                return dataSet;
            }
        }

        /// <summary>
        /// Reads the JS stamp table first and falls back to the regular stamp table only when there
        /// is no current JS row. The JS variant returns empty EORI, BDO, KRS and GLN. Neither
        /// variant is merged with the other.
        /// </summary>
        private static async Task<CompanyDataModel> GetCompanyDataAsync(IDbConnection companyDbConnection)
        {
            // The name is built from three parts joined by single spaces, and only trailing spaces
            // are trimmed. Nazwa1 "ABC" with the other two null gives "ABC"; Nazwa1 "ABC", Nazwa2
            // null and Nazwa3 "X" gives "ABC  X", keeping both spaces. SystemCurrency is the
            // literal 'PLN' in both variants.
            var jsData = await companyDbConnection.QueryFirstOrDefaultAsync<CompanyDataModel>(@"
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
            WHERE PCJS_Aktualna = 1");

            // A JS row found here means the regular Pieczatki table is never queried.
            if (jsData != null)
                return jsData;

            // Returns null when neither table has a row with the current flag set to 1, and the
            // caller turns that into "Company data not found". If several rows are current,
            // QueryFirstOrDefault takes whichever one the server returns first.
            return await companyDbConnection.QueryFirstOrDefaultAsync<CompanyDataModel>(@"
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
            WHERE PC_Aktualna = 1");
        }

        #endregion

        #region Additional methods
        /// <summary>
        /// Stores the QR certificate URL and the invoice verification URL on the invoice row, and
        /// saves the invoice XML bytes as a DaneBinarne row of type 99 keyed by the invoice id.
        /// GetInvoiceXml later reads that row back.
        /// </summary>
        public async Task SaveVerificationUrls(int invoiceId, string certificateUrl, string invoiceUrl, byte[] invoiceXmlBytes)
        {
            // Using declarations dispose the connection and the transaction when the method ends,
            // after the commit or the rethrow.
            using var connection = _dbConnectionFactory.CreateCompanyConnection();
            // Open is called synchronously here, while the statements that follow run
            // asynchronously.
            connection.Open();
            
            // The link update and the stored XML copy share one transaction, so a failure in
            // either leaves neither change behind. The connection is opened explicitly because a
            // transaction needs an open connection.
            using var transaction = connection.BeginTransaction();
            try
            {
                // The update does not check TrN_Bufor or the affected row count. If the invoice id
                // matches no row, the XML row is still inserted and committed.
                await connection.ExecuteAsync(@"
		    UPDATE cdn.tranag
		    SET TrN_KSeFQRCertyfikat = @certificateUrl,
		        TrN_KSeFLinkWeryfikacyjny = @invoiceUrl
		    WHERE TrN_TrNId = @invoiceId", new { certificateUrl, invoiceUrl, invoiceId }, transaction);

		        // saving data to online invoicing backup table.
		        await connection.ExecuteAsync(@"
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
		", new { invoiceId, invoiceXmlBytes}, transaction);
		        
                // Each call inserts a new DaneBinarne row, never replacing an earlier one, so
                // repeated saves keep adding copies for the same invoice.
                transaction.Commit();
            }
            catch
            {
                // Undoes whichever statements ran before the failure, which may be the update
                // alone.
                transaction.Rollback();
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // sees the real database error.
                throw;
            }
        }

        /// <summary>
        /// Returns what SaveVerificationUrls stored, read from the invoice row.
        /// </summary>
        public async Task<VerificationUrlsDto?> GetVerificationUrls(int invoiceId)
        {
            using (var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // Dynamic row again, so the two column names must match exactly for the DTO to be
                // filled.
                var row = await companyDbConnection.QueryFirstOrDefaultAsync(@"
			SELECT TrN_KSeFQRCertyfikat, 
			       TrN_KSeFLinkWeryfikacyjny 
			FROM cdn.tranag 
			WHERE TrN_TrNId = @invoiceId", new { invoiceId });

                // Returns null only when the invoice row is missing. For an existing row, both
                // URLs may still be null.
                return row == null
                    ? null
                    : new VerificationUrlsDto(row.TrN_KSeFQRCertyfikat, row.TrN_KSeFLinkWeryfikacyjny);
            }
        }
        
        /// <summary>
        /// Returns the XML copy with the highest DAB_DABID among the type-99 rows for this invoice.
        /// Since SaveVerificationUrls adds a new row on every call, this picks one of possibly many
        /// copies.
        /// </summary>
        public async Task<byte[]> GetInvoiceXml(int invoiceId)
        {
            using (var companyDbConnection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // The type-99 filter and DAB_TwAID match the values that SaveVerificationUrls
                // writes.
                var invoiceXmlBytes = await companyDbConnection.QueryFirstOrDefaultAsync<byte[]>(@"
			SELECT Top 1  DAB_Wartosc 
			FROM [CDN].[DaneBinarne]
			WHERE DAB_TwAID = @invoiceId AND DAB_Typ = 99 Order BY DAB_DABID DESC", new { invoiceId});
                // Null when no copy was saved for the invoice, because QueryFirstOrDefault returns
                // the default for byte[].
                return invoiceXmlBytes;
            }
        }
        #endregion
    }
}
