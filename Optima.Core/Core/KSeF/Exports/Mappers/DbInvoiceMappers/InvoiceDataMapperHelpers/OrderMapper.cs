/*
 * Builds the order section (FAZamowienie) of a KSeF invoice from the order rows loaded into an
 * InvoiceDataSet. MapOrderInformation returns null when there is no order header. Otherwise it
 * fills the gross order amount and hands the order elements to MapOrderElements. MapOrderElements
 * creates one line per element and passes each line through four helpers in turn: basic data and
 * exchange rate, net price and VAT amount, VAT rate, and GTU or procedure codes. The only shared
 * state is the system currency given to the constructor, which decides whether a line carries an
 * exchange rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KSeFConnector.Entity;
using KSeFConnector.Entity.Enums;
using KSeFConnector.Entity.Faktura.Base;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using Optima.Core.Abstractions;
using Dapper;
using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public class OrderMapper
    {
        /// <summary>
        /// Compared with the document currency, so that only lines in another currency get an
        /// exchange rate.
        /// </summary>
        private readonly string systemCurrency;

        public OrderMapper(string systemCurrency)
        {
            this.systemCurrency = systemCurrency;
        }	

        public FAZamowienie MapOrderInformation(
           InvoiceDataSet invoiceData,
           DocumentHeaderModel documentHeaderModel,
           string currency)
        {
            // Null or empty order info means the invoice has no order section, and the caller
            // receives null rather than an empty object.
            if (invoiceData.DocumentOrderInfo == null || !invoiceData.DocumentOrderInfo.Any())
            {
                return null;
            }

            FAZamowienie result = new FAZamowienie();

            // Each pass writes the same fields of one result and remaps the full element list.
            // With several order info entries, the last entry's gross amount, price type and
            // export type decide the output.
            foreach (var documentOrderInfo in invoiceData.DocumentOrderInfo)
            {
                // Map order header information
                result.ZamWartoscBrutto = documentOrderInfo.OrderGrossAmount;
                var priceType = documentOrderInfo.PriceType;
                var exportType = documentOrderInfo.ExportType;

                var orderElements = invoiceData.DocumentOrderElements?.ToList();
                if (orderElements != null && orderElements.Any())
                {
                    MapOrderElements(result, orderElements, documentHeaderModel, currency, priceType, exportType);             
                }
                else            
                {
                    // The row count is a string field. With no elements it is set to "0" and
                    // ZamowienieWiersz stays unset.
                    result.ZamLiczbaWierszy = "0";
                }
            }

            return result;
        }

        private void MapOrderElements(FAZamowienie result, List<DocumentOrderElementModel> orderElements, DocumentHeaderModel documentHeaderModel, string currency, int priceType, ExportTransactionType exportType)
        {
            List<FAZamowienieZamowienieWiersz> lineItems = new List<FAZamowienieZamowienieWiersz>();

            foreach (DocumentOrderElementModel orderElement in orderElements)
            {
                FAZamowienieZamowienieWiersz lineItem = new FAZamowienieZamowienieWiersz();

                MapBasicElementInfo(lineItem, orderElement, documentHeaderModel, currency);
                MapPriceInformation(lineItem, orderElement, priceType);       
                MapVatInformation(lineItem, orderElement, exportType);                
                MapOtherInformation(lineItem, orderElement);

                lineItems.Add(lineItem);
            }

            result.ZamowienieWiersz = lineItems.ToArray();
            // The count is taken from the input list, which matches the array because every
            // element yields exactly one line.
            result.ZamLiczbaWierszy = orderElements.Count.ToString();
        }

        private void MapBasicElementInfo(FAZamowienieZamowienieWiersz lineItem, DocumentOrderElementModel orderElement, DocumentHeaderModel documentHeaderModel, string currency)
        {
            if (currency != systemCurrency)
            {
                // The rate is numerator over denominator rounded to six places, e.g. 43125 / 10000
                // gives 4.312500. A zero denominator throws DivideByZeroException.
                lineItem.ZamElementKursWaluty = Decimal.Round(documentHeaderModel.ExchangeRateNumerator / documentHeaderModel.ExchangeRateDenominator, 6);
            }

            lineItem.ZamElementNazwa = orderElement.ProductName;
            lineItem.IndeksZam = orderElement.ProductCode;
            lineItem.ZamElementLp = orderElement.LineNumber.ToString();
            lineItem.ZamElementJM = orderElement.Unit;
            lineItem.ZamElementIlosc = orderElement.QuantityInUnits;

            // Only a SplitPay value of exactly 1 marks the line; any other value leaves
            // ElementZal15OO at its default.
            if (orderElement.SplitPay is 1)
            {
                lineItem.ElementZal15OO = 1;
            }

            // Empty EAN and CN codes are left unset instead of being written as empty strings.
            if (!string.IsNullOrEmpty(orderElement.ProductEAN))
            {
                lineItem.ZamElementEAN = orderElement.ProductEAN;
            }

            if (!string.IsNullOrEmpty(orderElement.CNCode))
            {
                lineItem.ZamElementKodCN = orderElement.CNCode;
            }
        }

        private static void MapPriceInformation(FAZamowienieZamowienieWiersz lineItem, DocumentOrderElementModel orderElement, int priceType)         
        {
            // Determine decimal places
            int decimalPlaces = 2; // Default to 2 decimal places

            // A flag of 1 keeps four decimals in the net price; any other value rounds to two.
            if (orderElement.PriceWithFourDecimals == 1)
            {
                decimalPlaces = 4;
            }

            decimal PriceAfterDiscount = orderElement.PriceAfterDiscount;
            decimal vatRate = orderElement.VatRate;

            // Price type 1 treats PriceAfterDiscount as net and only rounds it. Type 2 treats it
            // as gross and subtracts the VAT share price * rate / (100 + rate), with each part
            // rounded separately, e.g. 123.00 at rate 23 gives 123.00 - 23.00 = 100.00. Any other
            // type leaves the net price as it was.
            lineItem.ZamElementCenaNetto = priceType switch
            {
                1 => Decimal.Round(PriceAfterDiscount, decimalPlaces),
                2 => Decimal.Round(PriceAfterDiscount, decimalPlaces) - Decimal.Round(PriceAfterDiscount * (vatRate / (100 + vatRate)), decimalPlaces),
                _ => lineItem.ZamElementCenaNetto
            };

            lineItem.ZamElementWartoscNetto = orderElement.NetValueInCurrency;
            // The VAT amount comes from the line values rather than the unit price: gross minus
            // net in the document currency, e.g. 123.00 - 100.00 = 23.00.
            lineItem.ZamElementKwotaVAT = orderElement.GrossValueInCurrency - orderElement.NetValueInCurrency;
        }

        private static void MapVatInformation(FAZamowienieZamowienieWiersz lineItem, DocumentOrderElementModel orderElement, ExportTransactionType exportType)
        {
            // OSS lines carry the numeric rate as it is. All other lines get the rate returned by
            // InvoiceDataMapper.GetKsefVatRate from the VAT flag, rate, product type and export
            // type.
            if(exportType == ExportTransactionType.OSSProcedure)
            {
                lineItem.ZamElementStawkaVATOSS = orderElement.VatRate;
            }
            else
            {
                lineItem.ZamElementStawkaVAT = InvoiceDataMapper.GetKsefVatRate(orderElement.VatFlag, orderElement.VatRate, orderElement.ProductType, exportType);

            }
        }

        private static void MapOtherInformation(FAZamowienieZamowienieWiersz lineItem, DocumentOrderElementModel orderElement)
        {
            if (!string.IsNullOrEmpty(orderElement.GTUCode))
            {
                // Enum.Parse is case-sensitive and throws ArgumentException when the code is
                // neither a member name nor a number. The exception propagates out of
                // MapOrderInformation.
                lineItem.ZamElementGrupaJPK = (TGTU)Enum.Parse(typeof(TGTU), orderElement.GTUCode);
            }

            if (!string.IsNullOrEmpty(orderElement.ProcedureCode))
            {
                lineItem.ZamElementProceduraJPK = (TOznaczenieProceduryZ)Enum.Parse(typeof(TOznaczenieProceduryZ), orderElement.ProcedureCode);
            }
        }
    }
}
