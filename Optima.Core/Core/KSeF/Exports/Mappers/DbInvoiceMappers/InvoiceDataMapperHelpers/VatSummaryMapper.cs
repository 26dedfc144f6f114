/*
 * Fills the rate-band VAT totals of an FA invoice from the invoice's per-rate VAT rows.
 * MapVatSummaries runs four steps in this order: the taxed bands, the OSS totals, the zero-rate
 * totals, and the exempt and other-procedure totals. Each step filters the rows by VatRate and
 * VatRateFlag, sums them with LINQ and writes only into result, so the steps share no state. A
 * band whose sums are zero leaves its fields unset. The export transaction type decides which
 * zero-rate and other-procedure fields receive a sum, and the PLN VAT fields are filled only when
 * the currency in result is not PLN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.FA3;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public class VatSummaryMapper
    {
        /// <summary>
        /// Values of VatRateFlag that separate taxed, exempt and other-procedure rows; every
        /// filtered sum matches exactly one of them, while the OSS totals ignore the flag.
        /// </summary>
        private const int TaxedRateFlag = 2;
        private const int ExemptRateFlag = 1;
        private const int OtherProcedureRateFlag = 4;

        public void MapVatSummaries(
            FA result,
            List<DocumentVatModel> documentVat,
            ExportTransactionType exportTransactionType)
        {
            // KodWaluty must already be set on result, because the PLN amounts are written or
            // skipped by comparing it with PLN.
            MapStandardVatRates(result, documentVat);
            MapExportRate(result, documentVat, exportTransactionType);
            MapZeroRate(result, documentVat, exportTransactionType);
            MapExemptFromVat(result, documentVat, exportTransactionType);
        }

        private void MapStandardVatRates(FA result, List<DocumentVatModel> documentVat)
        {
            // Each band accepts two rates, so taxed rows of 100.00 at 23% and 50.00 at 22% sum to
            // 150.00, while an exempt row at 23% is left out.
            var sumaProstaStawka = GetVatRateNetSum(documentVat, 23m, 22m, TaxedRateFlag);
            var sumaProstaVatValue = SumVatCurrencyByRates(documentVat, 23m, 22m, TaxedRateFlag);
            var sumaProsta1PlnValue = SumVatPlnByRates(
                documentVat,
                23m,
                22m,
                TaxedRateFlag);

            // The band is written when its net or currency VAT sum is non-zero; the PLN sum is not
            // tested, so a band with only a PLN amount is skipped.
            if (sumaProstaStawka != 0 || sumaProstaVatValue != 0)
            {
                result.SumaNettoStawkaPodstawowa = sumaProstaStawka;
                result.SumaVATStawkaPodstawowa = sumaProstaVatValue;
                if (result.KodWaluty != TKodWaluty.PLN)
                {
                    result.SumaVATStawkaPodstawowaPLN = sumaProsta1PlnValue;
                }
            }

            var sumaObnizonaStawka = GetVatRateNetSum(documentVat, 8m, 7m, TaxedRateFlag);
            var sumaObnizonaVat = SumVatCurrencyByRates(documentVat, 8m, 7m, TaxedRateFlag);
            var sumaObnizonaPln = SumVatPlnByRates(
                documentVat,
                8m,
                7m,
                TaxedRateFlag);

            if (sumaObnizonaStawka != 0 || sumaObnizonaVat != 0)
            {
                result.SumaNettoStawkaObnizona = sumaObnizonaStawka;
                result.SumaVATStawkaObnizona = sumaObnizonaVat;
                if (result.KodWaluty != TKodWaluty.PLN)
                {
                    result.SumaVATStawkaObnizonaPLN = sumaObnizonaPln;
                }
            }

            // The same rate is passed twice, so this band matches 5% rows only.
            var sumaObnizonaDrugaStawka = GetVatRateNetSum(documentVat,
                5m,
                5m, TaxedRateFlag);
            var sumaObnizonaDrugaVat = SumVatCurrencyByRates(documentVat, 5m,
                5m, TaxedRateFlag);
            var sumaObnizonaDrugaPln = SumVatPlnByRates(
                documentVat,
                5m,
                5m,
                TaxedRateFlag);

            if (sumaObnizonaDrugaStawka != 0 || sumaObnizonaDrugaVat != 0)
            {
                result.SumaNettoStawkaObnizonaDruga = sumaObnizonaDrugaStawka;
                result.SumaVATStawkaObnizonaDruga = sumaObnizonaDrugaVat;
                if (result.KodWaluty != TKodWaluty.PLN)
                {
                    result.SumaVATStawkaObnizonaDrugaPLN = sumaObnizonaDrugaPln;
                }
            }

            var sumaObnizonaTrzeciaStawka = GetVatRateNetSum(documentVat,
                4m,
                3m, TaxedRateFlag);
            var sumaObnizonaTrzeciaVat = SumVatCurrencyByRates(documentVat, 4m,
                3m, TaxedRateFlag);
            var sumaObnizonaTrzeciaPln = SumVatPlnByRates(
                documentVat,
                4m,
                3m,
                TaxedRateFlag);

            // The test is inverted because this is the last band, and the early return leaves the
            // third reduced-rate fields unset.
            if (sumaObnizonaTrzeciaStawka == 0 && sumaObnizonaTrzeciaVat == 0)
            {
                return;
            }

            result.SumaNettoStawkaObnizonaTrzecia = sumaObnizonaTrzeciaStawka;
            result.SumaVATStawkaObnizonaTrzecia = sumaObnizonaTrzeciaVat;
            if (result.KodWaluty != TKodWaluty.PLN)
            {
                result.SumaVATStawkaObnizonaTrzeciaPLN = sumaObnizonaTrzeciaPln;
            }
        }

        private void MapExportRate(
            FA result,
            List<DocumentVatModel> documentVat,
            ExportTransactionType exportTransactionType)
        {
            // OSS totals are filled only for the OSS procedure; every other transaction type
            // leaves these fields unset.
            if (exportTransactionType != ExportTransactionType.OSSProcedure)
            {
                return;
            }

            // Sums all rows whatever their rate or flag, so every row of an OSS document counts
            // toward SumaNettoStawkiExportowe and SumaVATOSS.
            var sumaNettoStawkiExportowe = GetExportRateNetSum(documentVat);
            var sumaVatOss = GetExportRateVatValue(documentVat);
            if (sumaNettoStawkiExportowe == 0 && sumaVatOss == 0)
            {
                return;
            }

            result.SumaNettoStawkiExportowe = sumaNettoStawkiExportowe;
            result.SumaVATOSS = sumaVatOss;
        }

        private void MapZeroRate(
            FA result,
            List<DocumentVatModel> documentVat,
            ExportTransactionType exportTransactionType)
        {
            // Only taxed rows at 0% count here; exempt and other-procedure rows at 0% are summed
            // in MapExemptFromVat.
            var sumaNetto0Stawkowe = GetVatRateNetSum(documentVat, 0, 0, TaxedRateFlag);

            // This return comes before the switch, so an unlisted transaction type throws only
            // when the document has a non-zero zero-rate sum.
            if (sumaNetto0Stawkowe == 0)
            {
                return;
            }

            switch (exportTransactionType)
            {
                case ExportTransactionType.National:
                case ExportTransactionType.PurchaserIsTaxPayer:
                    result.SumaNetto0_NoWDT_NoExport = sumaNetto0Stawkowe;
                    break;
                case ExportTransactionType.IntraCommunity:
                case ExportTransactionType.ThreeSidedIntraCommunity:
                case ExportTransactionType.OutsideCountryTerritory:
                case ExportTransactionType.OutsideCountryTerritoryNPRate:
                case ExportTransactionType.IntraCommunityCustomerIsTaxpayer:
                    result.SumaNetto0_WDT = sumaNetto0Stawkowe;
                    break;
                case ExportTransactionType.NonEU:
                case ExportTransactionType.NonEUVatRefund:
                case ExportTransactionType.NonEUCustomerIsTaxpayer:
                    result.SumaNetto0_Export = sumaNetto0Stawkowe;
                    break;
                // OSS and SME documents get no zero-rate net field, so their taxed 0% rows appear
                // in none of these totals.
                case ExportTransactionType.OSSProcedure:
                case ExportTransactionType.SMEProcedure:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(exportTransactionType), exportTransactionType, null);
            }
        }

        private void MapExemptFromVat(
            FA result,
            List<DocumentVatModel> documentVat,
            ExportTransactionType exportTransactionType)
        {
            // The exempt sum is written for every transaction type, before the switch picks the
            // other-procedure field.
            var sumaNettoZw = GetVatRateNetSum(documentVat, 0, 0, ExemptRateFlag);

            if (sumaNettoZw != 0)
            {
                result.SumaNettoZW = sumaNettoZw;
            }

            // Unlike in MapZeroRate, this switch runs even when there are no exempt rows, so an
            // unlisted transaction type always throws here.
            switch (exportTransactionType)
            {
                case ExportTransactionType.National:
                case ExportTransactionType.NonEU:
                case ExportTransactionType.NonEUVatRefund:
                case ExportTransactionType.OutsideCountryTerritory:
                case ExportTransactionType.OutsideCountryTerritoryNPRate:
                case ExportTransactionType.NonEUCustomerIsTaxpayer:

                    var sumaNettoInna = GetVatRateNetSum(documentVat, 0, 0,
                        OtherProcedureRateFlag);

                    if (sumaNettoInna == 0)
                    {
                        break;
                    }

                    result.SumaNettoInna = sumaNettoInna;
                    break;

                // For PurchaserIsTaxPayer, other-procedure rows at 0% go to SumaNettoOOKraj
                // instead of SumaNettoInna.
                case ExportTransactionType.PurchaserIsTaxPayer:

                    var sumaNettoOoKraj = GetVatRateNetSum(documentVat, 0, 0,
                        OtherProcedureRateFlag);

                    if (sumaNettoOoKraj == 0)
                    {
                        break;
                    }

                    result.SumaNettoOOKraj = sumaNettoOoKraj;

                    break;
                // Intra-community, OSS and SME documents write no other-procedure total.
                case ExportTransactionType.IntraCommunity:
                case ExportTransactionType.ThreeSidedIntraCommunity:
                case ExportTransactionType.IntraCommunityCustomerIsTaxpayer:
                case ExportTransactionType.OSSProcedure:
                case ExportTransactionType.SMEProcedure:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(exportTransactionType), exportTransactionType, null);
            }
        }

        /// <summary>
        /// Sums the net amounts in the document currency of rows that match the flag and either
        /// rate; an empty sequence gives 0, and a null one throws ArgumentNullException.
        /// </summary>
        public static decimal GetVatRateNetSum(IEnumerable<DocumentVatModel> dokVat, decimal firstRate,
            decimal secondRate, int flag)
        {
            return dokVat.Where(v => v.VatRateFlag == flag && (v.VatRate == firstRate || v.VatRate == secondRate))
                .Sum(v => v.NetAmountInCurrency);
        }

        /// <summary>
        /// Uses the same filter as GetVatRateNetSum but sums the VAT amount in PLN.
        /// </summary>
        private static decimal SumVatPlnByRates(IEnumerable<DocumentVatModel> documentVat, decimal firstRate,
            decimal secondRate, int flag)
        {
            return documentVat.Where(v => flag == v.VatRateFlag && (firstRate == v.VatRate || secondRate == v.VatRate))
                .Sum(v => v.VatAmountPln);
        }

        /// <summary>
        /// Uses the same filter but sums the VAT amount in the document currency, which
        /// MapStandardVatRates uses alongside the net sum to decide whether a band is written.
        /// </summary>
        internal static decimal SumVatCurrencyByRates(IEnumerable<DocumentVatModel> documentVat, decimal firstRate,
            decimal secondRate, int flag)
        {
            return documentVat.Where(v => flag == v.VatRateFlag && (firstRate == v.VatRate || secondRate == v.VatRate))
                .Sum(v => v.VatAmountInCurrency);
        }

        private static decimal GetExportRateNetSum(IEnumerable<DocumentVatModel> documentVat)
        {
            return documentVat.Sum(v => v.NetAmountInCurrency);
        }

        private static decimal GetExportRateVatValue(IEnumerable<DocumentVatModel> documentVat)
        {
            return documentVat.Sum(v => v.VatAmountInCurrency);
        }

        /// <summary>
        /// Narrows GetVatRateNetSum to a single rate and also requires a RecordType match, so only
        /// taxed 23% rows of the given record type are counted when called with 23, TaxedRateFlag
        /// and that type.
        /// </summary>
        public static decimal GetVatRateNetSumByType(IEnumerable<DocumentVatModel> dokVat, decimal rate, int flag,
            int type)
        {
            return dokVat.Where(v => v.VatRateFlag == flag && v.VatRate == rate && v.RecordType == type)
                .Sum(v => v.NetAmountInCurrency);
        }
    }
}
