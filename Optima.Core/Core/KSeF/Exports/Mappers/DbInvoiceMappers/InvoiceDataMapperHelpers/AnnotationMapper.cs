/*
 * Builds the invoice annotation block (FAAdnotacje) for an export from a document's header, VAT
 * rows, attributes and line elements. MapAnnotations is the single async entry point. It first
 * queries the company database for the cash-accounting flag, then fills each remaining flag with
 * static helpers. These read document attributes by code, the export transaction type, and
 * per-line JSON describing new means of transport. Flags follow a 1/2 convention: 1 when the
 * condition holds and 2 otherwise. For margin invoices it also writes to the passed FA object,
 * setting the margin net total and clearing three other net totals, so the caller's FA changes as
 * a side effect.
 */
using Dapper;
using KSeFConnector.Entity.Faktura.Base;
using FA = KSeFConnector.Entity.Faktura.FA3.FA;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public class AnnotationMapper
    {
        /// <summary>
        /// Used only by FillMetodaKasowa, which opens and disposes its own company connection on
        /// each call.
        /// </summary>
        private readonly IOptimaDbConnectionFactory _dbConnectionFactory;

        public AnnotationMapper(IOptimaDbConnectionFactory dbConnectionFactory)
        {
            _dbConnectionFactory = dbConnectionFactory;
        }

        /// <summary>
        /// Returns a fresh FAAdnotacje, and the fa argument is changed only when the header marks a
        /// margin invoice. netTotalWhenNotSubjectToVat is used only to decide the reverse-charge
        /// flag.
        /// </summary>
        public async Task<FAAdnotacje> MapAnnotations(IEnumerable<DocumentVatModel> documentVat, InvoiceDataSet invoiceData, KSeFConnector.Entity.Faktura.FA3.FA fa, DocumentHeaderModel documentHeaderModel, ExportTransactionType exportTransactionType, decimal netTotalWhenNotSubjectToVat)
        {
            FAAdnotacje result = new FAAdnotacje();
            // Materialized once so the attribute lookups below scan a list rather than
            // re-enumerating. It stays null when the data set has no attributes, which every
            // attribute helper treats as not present.
            List<DocumentAttributeModel> documentAttributes = invoiceData.DocumentAttributes?.ToList();

            await FillMetodaKasowa(result, documentHeaderModel);

            // Passing true makes the attribute count even with an empty value, so its mere
            // presence yields 1.
            result.Samofakturowanie = (sbyte)(GetAttribute(documentAttributes, "samofakturowanie", true));
            FillOdwrotneObciazenie(result, exportTransactionType, documentHeaderModel, netTotalWhenNotSubjectToVat);
            // Only SplitPaymentMethod exactly 1 gives 1; any other value, including 0, gives 2.
            result.PodzielonaPlatnosc = (sbyte)(documentHeaderModel.SplitPaymentMethod == 1 ? 1 : 2);
            FillSprzedazPolGermanyusZW(result, documentAttributes);
            result.FakturaUproszczona = (sbyte)(exportTransactionType == ExportTransactionType.ThreeSidedIntraCommunity ? 1 : 2);
            FillFakturaVATMarza(result, documentHeaderModel, documentVat, fa);
            // Must run before MapTransportMeansIntraCommunity, because NSTWDT is derived from the
            // NowySrodekTransportu array this call fills.
            FillAdditionalLines(invoiceData.DocumentElements.ToList(), result);
            MapTransportMeansIntraCommunity(documentHeaderModel.ExportTransactionType, result);

            return result;
        }

        /// <summary>
        /// Maps required transport means fields if the document type is IntraCommunity
        /// </summary>
        public static void MapTransportMeansIntraCommunity(ExportTransactionType exportTransactionType, FAAdnotacje result)
        {
            // Defaults to 2 so the flag is set even when there are no transport entries or the
            // type is not one of the three cases below.
            result.NSTWDT = 2;

            // Example: one parsed transport line with type IntraCommunity gives 1, while the same
            // type with no lines, or another type with lines, keeps 2.
            if (result.NowySrodekTransportu != null && result.NowySrodekTransportu.Length > 0)
            {
                switch (exportTransactionType)
                {
                    case ExportTransactionType.IntraCommunity:
                    case ExportTransactionType.IntraCommunityCustomerIsTaxpayer:
                    case ExportTransactionType.ThreeSidedIntraCommunity:
                        result.NSTWDT = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// Collects one entry per document element that carries a usable transport description. The
        /// array is assigned only when at least one entry exists; otherwise NowySrodekTransportu
        /// keeps whatever value the new FAAdnotacje had.
        /// </summary>
        private static void FillAdditionalLines(List<DocumentElementModel> docElements, FAAdnotacje result)
        {
            List<FANowySrodekTransportu> newTransportMeans = new List<FANowySrodekTransportu>();

            foreach (DocumentElementModel element in docElements)
            {
                // Returns null for elements with blank JSON, no TransportMean object or type None,
                // and those elements are skipped.
                FANowySrodekTransportu transportMean = CreateTransportMean(element.LineNumber, element.KSeFAdditionalValues);

                if (transportMean != null)
                {
                    newTransportMeans.Add(transportMean);
                }
            }

            if (newTransportMeans.Count > 0)
            {
                result.NowySrodekTransportu = newTransportMeans.ToArray();
            }
        }

        /// <summary>
        /// Tworzy obiekt FANowySrodekTransportu na podstawie danych z KSeFAdditionalValues.
        /// </summary>
        public static FANowySrodekTransportu CreateTransportMean(int lineNumber, string kSeFAdditionalValues)
        {
            // Malformed JSON makes JsonSerializer throw, which propagates up through
            // MapAnnotations; the JSON literal null yields null here.
            LineItemKsefAdditionalValuesRoot additionalValuesRoot = DeserializeKSeFAdditionalValues(kSeFAdditionalValues);
            if (additionalValuesRoot == null)
            {
                return null;
            }

            // Also covers a missing TransportMean object, which GetTransportMeanType reports as
            // None, so the dereferences below are reached only when TransportMean is present.
            TransportMeanType transportMeanType = GetTransportMeanType(additionalValuesRoot);
            if (transportMeanType == TransportMeanType.None)
            {
                return null;
            }

            // Podstawowe pola NST
            FANowySrodekTransportu result = new FANowySrodekTransportu();

            result.NrWierszaNST = lineNumber;
            // The line number and approval date are copied unconditionally. The string fields
            // below are set only when non-blank, so blank values stay unset rather than empty.
            result.NSTDataDopuszczenia = additionalValuesRoot.TransportMean.ApprovalDate;

            // Odczyt wypełnianych pól
            if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.Brand))
            {
                result.NSTMarka = additionalValuesRoot.TransportMean.Brand;
            }

            if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.Model))
            {
                result.NSTModel = additionalValuesRoot.TransportMean.Model;
            }

            if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.Color))
            {
                result.NSTKolor = additionalValuesRoot.TransportMean.Color;
            }

            if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.RegistrationNumber))
            {
                result.NSTNrRej = additionalValuesRoot.TransportMean.RegistrationNumber;
            }

            if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.ProductionYear))
            {
                result.NSTRokProd = additionalValuesRoot.TransportMean.ProductionYear;
            }

            // Mapowanie poszczególnych atrybutów
            switch (transportMeanType)
            {
                // An integer that casts to a value matched by none of these cases still produces
                // an entry, holding only the common fields set above.
                case TransportMeanType.LandVehicle:
                    result.NSTPrzebieg = additionalValuesRoot.TransportMean.Mileage;

                    if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.VehicleType))
                    {
                        result.NSTTyp = additionalValuesRoot.TransportMean.VehicleType;
                    }

                    // Kwalifikator pojazdu
                    MapLandVehicleType(additionalValuesRoot, result);
                    break;

                case TransportMeanType.WaterVessel:
                    // The same WorkingHours source goes to NSTPlywGodzRobocze here and to
                    // NSTPowGodzRobocze for aircraft.
                    result.NSTPlywGodzRobocze = additionalValuesRoot.TransportMean.WorkingHours;

                    if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.HullNumber))
                    {
                        result.NSTNrKadluba = additionalValuesRoot.TransportMean.HullNumber;
                    }
                    break;

                case TransportMeanType.Aircraft:
                    result.NSTPowGodzRobocze = additionalValuesRoot.TransportMean.WorkingHours;

                    if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.SerialNumber))
                    {
                        result.NSTNrFabryczny = additionalValuesRoot.TransportMean.SerialNumber;
                    }
                    break;
            }

            return result;
        }

        private static TransportMeanType GetTransportMeanType(LineItemKsefAdditionalValuesRoot additionalValues)
        {
            // None is returned when TransportMean is missing. Otherwise the stored integer is cast
            // directly, with no check that it names a defined member.
            TransportMeanType transportMeanType = TransportMeanType.None;

            if (additionalValues.TransportMean != null)
            {
                // Parsowanie wartości do enuma
                transportMeanType = (TransportMeanType)additionalValues.TransportMean.TransportMeanType;
            }

            return transportMeanType;
        }

        private static LineItemKsefAdditionalValuesRoot DeserializeKSeFAdditionalValues(string kSeFAdditionalValues)
        {
            // Null, empty or whitespace-only text is treated as no transport data, without
            // attempting to parse.
            if (string.IsNullOrWhiteSpace(kSeFAdditionalValues))
            {
                return null;
            }

            return JsonSerializer.Deserialize<LineItemKsefAdditionalValuesRoot>(kSeFAdditionalValues);
        }

        /// <summary>
        /// Writes at most one identifier, taking the first non-blank one in the order VIN, body
        /// number, chassis number, frame number. For example, a blank VIN with body and frame
        /// numbers present sets only NSTNrNadwozia.
        /// </summary>
        private static void MapLandVehicleType(LineItemKsefAdditionalValuesRoot additionalValuesRoot, FANowySrodekTransportu result)
        {
            if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.VIN_Identifier))
            {
                result.NSTVIN = additionalValuesRoot.TransportMean.VIN_Identifier;
            }
            else if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.BodyNumber_Identifier))
            {
                result.NSTNrNadwozia = additionalValuesRoot.TransportMean.BodyNumber_Identifier;
            }
            else if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.ChassisNumber_Identifier))
            {
                result.NSTNrPodwozia = additionalValuesRoot.TransportMean.ChassisNumber_Identifier;
            }
            else if (!string.IsNullOrWhiteSpace(additionalValuesRoot.TransportMean.FrameNumber_Identifier))
            {
                result.NSTNrRamy = additionalValuesRoot.TransportMean.FrameNumber_Identifier;
            }
        }

        private async Task FillMetodaKasowa(FAAdnotacje result, DocumentHeaderModel documentHeaderModel)
        {
            // Yields 1 in two cases, both requiring trn_export to differ from 10: the 'Metoda
            // rozliczania VAT' configuration value equals 2 for the period containing the
            // transaction's operation date (start inclusive, end exclusive), or the transaction's
            // own TrN_MetodaKasowa is positive. Otherwise it yields 2.
            string query = @"select case when(SELECT  CAST(CFW_Wartosc AS INT)
			FROM CDN.CfgWartosci left outer join CDN.CfgKlucze ON(CFW_CfkId = CFK_CfkId)
			WHERE CFK_Nazwa = 'Metoda rozliczania VAT' and CFK_OkresOd <= TrN_DataOpe and CFK_OkresDo > TrN_DataOpe) = 2  and trn_export<> 10 then 1
			when TrN_MetodaKasowa > 0  and trn_export<> 10 then 1
			else 2
			end
			from cdn.tranag where trn_trnid = @transactionId";

            using (var connection = _dbConnectionFactory.CreateCompanyConnection())
            {
                // With no matching transaction row, QueryFirstOrDefaultAsync<int> returns 0, so
                // MetodaKasowa becomes 0 rather than 1 or 2.
                var queryResult =
                    await connection.QueryFirstOrDefaultAsync<int>(query, new
                    {
                        transactionId = documentHeaderModel.TransactionId
                    });

                result.MetodaKasowa = System.Convert.ToSByte(queryResult);
            }
        }

        private static void FillOdwrotneObciazenie(FAAdnotacje result, ExportTransactionType exportTransactionType, DocumentHeaderModel documentHeaderModel, decimal netTotalWhenNotSubjectToVat)
        {
            // Jeśli mamy przekazaną wartość sprzedaży z zastosowaniem odwróconego obciążenia (NETTO), to istnieje takie zapotrzebowanie.
            if (exportTransactionType == ExportTransactionType.PurchaserIsTaxPayer ||
                exportTransactionType == ExportTransactionType.IntraCommunityCustomerIsTaxpayer)
            {
                // Reverse charge applies only to these two transaction types with a non-zero net
                // total. Example: PurchaserIsTaxPayer with 500 gives 1, with -100 on a rate
                // correction gives 2, with -100 and another correction type gives 1, and with 0
                // gives 2.
                if (netTotalWhenNotSubjectToVat != 0M)
                {
                    // Korekta ujemna udokumentowanej sprzedaży opodatkowanej mechanizmem.
                    // Jeżeli sprzedaż jest zakwalifikowana do OO a ta wartość jest ujemna to wystawiamy fakturę korygująca.
                    if (documentHeaderModel.CorrectionType == (int)CorrectionType.RateCorrection && netTotalWhenNotSubjectToVat < 0)
                    {
                        result.OdwrotneObciazenie = 2;
                    }
                    else
                    {
                        result.OdwrotneObciazenie = 1;
                    }

                    // Returning here keeps the default assignment below from overwriting the value
                    // just chosen.
                    return;
                }
            }

            result.OdwrotneObciazenie = 2;
        }

        #region Helpers

        // Sprzedarz a.kt zwolniona
        private static void FillSprzedazPolGermanyusZW(FAAdnotacje result, List<DocumentAttributeModel> documentAttributes)
        {
            // Each code counts only with a non-empty value, since allowEmptyValue is false. A null
            // value still differs from string.Empty and so counts as present.
            sbyte polStatute = GetAttribute(documentAttributes, "Polska ustawa", false);
            sbyte directive = GetAttribute(documentAttributes, "Dyrektywa unijna", false);
            sbyte otherRelief = GetAttribute(documentAttributes, "Inne zwolnienia", false);

            // When none of the three is present, SprzedazZwolniona is not assigned at all and the
            // reason fields stay unset.
            if (polStatute == 1 || directive == 1 || otherRelief == 1)
            {
                result.SprzedazZwolniona = 1;
                FillExemptionSaleReasons(result, documentAttributes);
            }
        }

        private static void FillExemptionSaleReasons(FAAdnotacje result, List<DocumentAttributeModel> documentAttributes)
        {
            // Takes the value of the first attribute matching each code. Missing attributes or
            // null values come back as empty and are skipped below, so only supplied reasons are
            // written.
            string polStatute = GetRequiredAttributeValue(documentAttributes, "Polska ustawa");
            string directive = GetRequiredAttributeValue(documentAttributes, "Dyrektywa unijna");
            string otherRelief = GetRequiredAttributeValue(documentAttributes, "Inne zwolnienia");

            if (polStatute != string.Empty)
            {
                result.SprzedazZWUstawa = polStatute;
            }

            if (directive != string.Empty)
            {
                result.SprzedazZWDyrektywa = directive;
            }

            if (otherRelief != string.Empty)
            {
                result.SprzedazZWPodstawa = otherRelief;
            }
        }

        private static void FillFakturaVATMarza(FAAdnotacje result, DocumentHeaderModel documentHeaderModel, IEnumerable<DocumentVatModel> documentVat, KSeFConnector.Entity.Faktura.FA3.FA fa)
        {
            // Only the value 1 marks a margin invoice; any other value gives 2 and leaves fa
            // untouched.
            if (documentHeaderModel.IsMarginInvoice == 1)
            {
                result.FakturaVATMarza = 1;

                FillMarginInvoiceTypes(result, documentHeaderModel);
                FillMarginNetAmounts(documentVat, fa);
            }
            else
            {
                result.FakturaVATMarza = 2;
            }
        }

        private static void FillMarginInvoiceTypes(FAAdnotacje result, DocumentHeaderModel documentHeaderModel)
        {
            // No stored type means no margin sub-flag is set; values outside 1 to 4 likewise set
            // none.
            if (!documentHeaderModel.MarginInvoiceType.HasValue)
            {
                return;
            }

            switch (documentHeaderModel.MarginInvoiceType.Value)
            {
                case 1:
                    result.MarzaBiuraPodrozy = 1;
                    break;
                case 2:
                    result.MarzaTowaryUzywane = 1;
                    break;
                case 3:
                    result.MarzaDzielaSztuki = 1;
                    break;
                case 4:
                    result.MarzaKolekcjonerskieAntyki = 1;
                    break;
            }
        }

        private static void FillMarginNetAmounts(IEnumerable<DocumentVatModel> documentVat, KSeFConnector.Entity.Faktura.FA3.FA fa)
        {
            // The margin total is written only when non-zero, while the three other net totals are
            // cleared unconditionally. A zero margin sum therefore leaves SumaNettoMarza as it was
            // but still nulls the other three.
            decimal totalNetMargin = VatSummaryMapper.GetVatRateNetSum(documentVat, 0M, 0M, 4);

            if (totalNetMargin != 0M)
            {
                ((FA)fa).SumaNettoMarza = totalNetMargin;
            }

            ((FA)fa).SumaNettoInna = null;
            ((FA)fa).SumaNettoRS = null;
            ((FA)fa).SumaNettoOOKraj = null;
        }

        /// <summary>
        /// Returns 1 when any attribute matches the code case-insensitively under the current
        /// culture and either has a value other than string.Empty or empty values are allowed. A
        /// null list or no match gives 2.
        /// </summary>
        private static sbyte GetAttribute(IEnumerable<DocumentAttributeModel> docAttributes, string AttributeCode, bool allowEmptyValue)
        {
            if (docAttributes == null)
            {
                return 2;
            }

            if (docAttributes.FirstOrDefault(x => string.Equals(AttributeCode, x.AttributeCode, System.StringComparison.CurrentCultureIgnoreCase) && (x.AttributeValue != string.Empty || allowEmptyValue)) != null)
            {
                return 1;
            }

            return 2;
        }

        /// <summary>
        /// Unlike GetAttribute, it does not skip empty values, so the first match by code wins even
        /// if a later duplicate has text.
        /// </summary>
        private static string GetRequiredAttributeValue(IEnumerable<DocumentAttributeModel> docAttributes, string attributeCode)
        {
            if (docAttributes == null)
            {
                return string.Empty;
            }

            DocumentAttributeModel attribute = docAttributes.FirstOrDefault(x =>
                string.Equals(attributeCode, x.AttributeCode, System.StringComparison.CurrentCultureIgnoreCase));

            return attribute?.AttributeValue ?? string.Empty;
        }

        #endregion Helpers
    }
}
