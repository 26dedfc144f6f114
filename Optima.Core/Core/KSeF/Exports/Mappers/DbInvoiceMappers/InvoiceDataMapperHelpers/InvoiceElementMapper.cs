/*
 * Turns the elements of a sales document into KSeF invoice rows (FaWiersz), or gives null for the
 * two advance invoice kinds and for collective corrections. For each element, CreateInvoiceLine
 * makes the row and five helpers fill in more of it. They set the unit price through
 * PriceCalculationService, the GTU and procedure codes, a line value scaled by VAT summary totals,
 * optional product identifiers, and either the KSeF VAT rate or the OSS rate. The only instance
 * state is the system currency given to the constructor. Rows whose document currency differs from
 * it get an exchange rate.
 */
using KSeFConnector.Entity.Faktura.Base;
using KSeFConnector.Entity.Enums;
using Optima.Core.KSeF.Exports.Dto;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;
using System;
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public class InvoiceElementMapper
    {
        /// <summary>
        /// Compared with the currency argument in CreateInvoiceLine. When the two differ, each row
        /// gets ElementKursWaluty.
        /// </summary>
        private readonly string _systemCurrency;
        public InvoiceElementMapper(string systemCurrency)
        {
            _systemCurrency = systemCurrency;
        }

        /// <summary>
        /// Rows keep the order of DocumentElements. An empty element set gives an FAFaWiersze with
        /// an empty array, not null.
        /// </summary>
        public FAFaWiersze MapInvoiceElements(InvoiceDataSet invoiceData, DocumentHeaderModel documentHeaderModel, string currency, ExportTransactionType exportTransactionType, List<DocumentVatModel> documentVat, DocumentKind documentKind, CorrectionType correctionType)
        {
            if (documentKind == DocumentKind.SalesInvoiceAdvanceInvoice || documentKind == DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection || correctionType == CorrectionType.CollectiveCorrection)
                return null;
            
            var invoiceLines = new FAFaWiersze();
            var elements = new List<FAFaWierszeFaWiersz>();
            
            foreach (var element in invoiceData.DocumentElements)
            {
                // Each helper writes its own fields and reads only the element, the header and the
                // VAT list. None of them reads a value that an earlier helper wrote to the row.
                var invoiceLine = CreateInvoiceLine(element, documentHeaderModel, currency);
                ApplyPriceCalculation(invoiceLine, element, documentHeaderModel, documentKind);
                AssignTaxRate(invoiceLine, element);
                AssignVatCategoryForLine(invoiceLine, element, documentHeaderModel, documentVat);
                AssignOptionalProperties(invoiceLine, element);
                AssignVatRateOss_StawkaOSS(invoiceLine, element, exportTransactionType, documentHeaderModel.IsMarginInvoice == 1);
                
                elements.Add(invoiceLine);
            }
            
            invoiceLines.FaWiersz = elements.ToArray();
            return invoiceLines;
        }

        /// <summary>
        /// The document kind and correction type here come from the header casts, not from the
        /// MapInvoiceElements parameters. The exchange rate is the header numerator divided by the
        /// denominator, rounded to 6 places, so 43215 / 10000 gives 4.3215. A zero denominator
        /// makes the decimal division throw.
        /// </summary>
        private FAFaWierszeFaWiersz CreateInvoiceLine(DocumentElementModel element, DocumentHeaderModel documentHeaderModel, string currency)
        {
            var documentKind = (DocumentKind)documentHeaderModel.DocumentKind;
            var correctionType = (CorrectionType)documentHeaderModel.CorrectionType;
            var invoiceLine = new FAFaWierszeFaWiersz
            {
                ElementLp = element.LineNumber.ToString(),
                ElementNazwa = element.ProductName,
                Indeks = element.ProductCode,
                ElementJM = element.Unit
            };

            if (currency != _systemCurrency)
                invoiceLine.ElementKursWaluty = decimal.Round(Convert.ToDecimal(documentHeaderModel.ExchangeRateNumerator) / Convert.ToDecimal(documentHeaderModel.ExchangeRateDenominator), 6);

            // The quantity source depends on the header. The advance invoice kinds use the
            // proforma quantity. The value, rate, border and exchange-rate corrections use the
            // correction quantity. Everything else uses the quantity in printed units.
            if (documentKind == DocumentKind.SalesInvoiceAdvanceInvoice || documentKind == DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection)
            {
                invoiceLine.ElementIlosc = element.ProformaElementQuantity;
            }
            else if (correctionType == CorrectionType.ValueCorrection || correctionType == CorrectionType.RateCorrection 
                || correctionType == CorrectionType.BorderCorrection || correctionType == CorrectionType.ExchangeRateCorrection)
            {
                invoiceLine.ElementIlosc = element.QuantityInPrintedUnitsForCorrection;
            }
            else
            {
                invoiceLine.ElementIlosc = element.QuantityInPrintedUnits;
            }

            return invoiceLine;
        }

        /// <summary>
        /// Price type 1 fills only ElementCenaNetto using the net line value. Price type 2 fills
        /// only ElementCenaBrutto using the gross line value. Any other value sets neither price.
        /// The two parameter sets differ only in LineValue.
        /// </summary>
        private void ApplyPriceCalculation(FAFaWierszeFaWiersz invoiceLine, DocumentElementModel element, DocumentHeaderModel documentHeaderModel, DocumentKind documentKind)
        {
            var unitPriceAfterDiscount = element.TransactionPriceInDocCurrency;
            var unitPriceAfterDiscountProforma = element.ProformaElementPrice;
            var unitPriceBeforeDiscount = element.InitialPriceInDocCurrency;
            var vatRate = element.VATRate;
            var lineValue = element.NetValueInCurrency;
            var grossLineValue = element.GrossValueInCurrency;
            var proformaQuantity = element.ProformaElementQuantity;
            var correctionQuantity = element.QuantityInPrintedUnitsForCorrection;
            var correctionType = documentHeaderModel.CorrectionType;
            // Four decimal places apply only when the flag equals 1. Any other value gives 2.
            var decimalPlaces = (element.PriceWithFourDecimals == 1) ? 4 : 2;
            int priceType = documentHeaderModel.PriceType;

            switch (priceType)
            {
                case 1:
                    var paramsNet = new PriceCalculationParameters
                    {
                        PriceType = priceType,
                        DocumentKind = documentKind,
                        UnitPriceAfterDiscount = unitPriceAfterDiscount,
                        UnitPriceAfterDiscountProforma = unitPriceAfterDiscountProforma,
                        UnitPriceBeforeDiscount = unitPriceBeforeDiscount,
                        TaxRate = vatRate,
                        LineValue = lineValue,
                        QuantityProforma = proformaQuantity,
                        QuantityCorrection = correctionQuantity,
                        DocumentCorrectionType = correctionType,
                        DecimalPlaces = decimalPlaces
                    };
                    invoiceLine.ElementCenaNetto = PriceCalculationService.CalculateNetPrice(paramsNet);
                    break;

                case 2:
                    var paramsGross = new PriceCalculationParameters
                    {
                        PriceType = priceType,
                        DocumentKind = documentKind,
                        UnitPriceAfterDiscount = unitPriceAfterDiscount,
                        UnitPriceAfterDiscountProforma = unitPriceAfterDiscountProforma,
                        UnitPriceBeforeDiscount = unitPriceBeforeDiscount,
                        TaxRate = vatRate,
                        LineValue = grossLineValue,
                        QuantityProforma = proformaQuantity,
                        QuantityCorrection = correctionQuantity,
                        DocumentCorrectionType = correctionType,
                        DecimalPlaces = decimalPlaces
                    };
                    invoiceLine.ElementCenaBrutto = PriceCalculationService.CalculateGrossPrice(paramsGross);
                    break;
            }
        }

        /// <summary>
        /// The three totals come from VatSummaryMapper for the element's VAT rate and flag, with
        /// type arguments 0, 2 and 1. The branch test uses KSeFPriceConsts.NET, while
        /// ApplyPriceCalculation tests the literal 1 and 2.
        /// </summary>
        private void AssignVatCategoryForLine(FAFaWierszeFaWiersz invoiceLine, DocumentElementModel element, DocumentHeaderModel documentHeaderModel, List<DocumentVatModel> documentVat)
        {
            var lineValue = element.NetValueInCurrency;
            var grossLineValue = element.GrossValueInCurrency;
            var priceType = documentHeaderModel.PriceType;
            var agregateVatRateNet = VatSummaryMapper.GetVatRateNetSumByType(documentVat, element.VATRate, element.VATFlag, 0);
            var agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu = VatSummaryMapper.GetVatRateNetSumByType(documentVat, element.VATRate, element.VATFlag, 2);
            var agregateVatRateVatWithPaymentMethodCash = VatSummaryMapper.GetVatRateNetSumByType(documentVat, element.VATRate, element.VATFlag, 1);
            

            if(priceType == KSeFPriceConsts.NET)
            {
                // Document kind 302200, a zero sum of the type 0 and type 1 totals, or a zero sum of
                // the type 0 and type 2 totals keeps the stored net value. This check also keeps the
                // division below from running with a zero divisor.
                if (documentHeaderModel.DocumentKind == (int)DocumentKind.SalesInvoiceAdvanceInvoice || agregateVatRateNet + agregateVatRateVatWithPaymentMethodCash == 0 || agregateVatRateNet + agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu == 0)
                    invoiceLine.ElementWartoscNetto = lineValue;
                else
                    invoiceLine.ElementWartoscNetto = decimal.Round(lineValue * ((agregateVatRateNet + agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu + agregateVatRateVatWithPaymentMethodCash) / (agregateVatRateNet + agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu)), 2);
            }
            else
            {
                // Gross-price documents use the same guard and scaling as the net branch, applied
                // to the gross line value, and set ElementWartoscBrutto instead.
                if (documentHeaderModel.DocumentKind == (int)DocumentKind.SalesInvoiceAdvanceInvoice || agregateVatRateNet + agregateVatRateVatWithPaymentMethodCash == 0 || agregateVatRateNet + agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu == 0)
                    invoiceLine.ElementWartoscBrutto = grossLineValue;
                else
                    invoiceLine.ElementWartoscBrutto = decimal.Round(grossLineValue * ((agregateVatRateNet + agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu + agregateVatRateVatWithPaymentMethodCash) / (agregateVatRateNet + agregateVatRateNetWithPaymentMethodCash_WarrtosactPolprodowatDokumentu)), 2);
            }
        }
        /// <summary>
        /// Each identifier is copied only when it is non-empty. Otherwise the field keeps its
        /// default value.
        /// </summary>
        private static void AssignOptionalProperties(FAFaWierszeFaWiersz invoiceLine, DocumentElementModel element)
        {
            if (!string.IsNullOrEmpty(element.ProductEAN))
                invoiceLine.ElementEAN = element.ProductEAN;

            if (!string.IsNullOrEmpty(element.CNCode))
                invoiceLine.ElementKodCN = element.CNCode;

            if (!string.IsNullOrEmpty(element.ProductPKWIU))
                invoiceLine.ElementPKWiU = element.ProductPKWIU;
        }

        /// <summary>
        /// Margin invoices whose export type is 0 or PurchaserIsTaxPayer get no rate at all. The
        /// margin test runs first, but it does not cover OSS, so an OSS margin invoice still gets
        /// ElementStawkaVATOSS. In that case the raw VAT rate is copied and ElementStawkaVAT stays
        /// unset. Every other case gets its ElementStawkaVAT from InvoiceDataMapper.GetKsefVatRate.
        /// </summary>
        private static void AssignVatRateOss_StawkaOSS(FAFaWierszeFaWiersz invoiceLine, DocumentElementModel element, ExportTransactionType exportTransactionType, bool marginInvoice)
        {
            if ((exportTransactionType == 0 || exportTransactionType == ExportTransactionType.PurchaserIsTaxPayer) && marginInvoice)
                return;

            if (exportTransactionType == ExportTransactionType.OSSProcedure)
            {
                invoiceLine.ElementStawkaVATOSS = element.VATRate;
                return;
            }

            invoiceLine.ElementStawkaVAT = InvoiceDataMapper.GetKsefVatRate(element.VATFlag, element.VATRate, element.ProductType, exportTransactionType);
        }

        /// <summary>
        /// This sets the JPK group (GTU) and the procedure marking, not a tax rate. Enum.Parse is
        /// case-sensitive here. It throws ArgumentException when a code is neither a member name
        /// nor a numeric value.
        /// </summary>
        private static void AssignTaxRate(FAFaWierszeFaWiersz invoiceLine, DocumentElementModel element)
        {
            if (!string.IsNullOrEmpty(element.GTUCode))
                invoiceLine.ElementGrupaJPK = (TGTU)Enum.Parse(typeof(TGTU), element.GTUCode);

            if (!string.IsNullOrEmpty(element.ProcedureCode))
                invoiceLine.ElementProceduraJPK = (TOznaczenieProcedury)Enum.Parse(typeof(TOznaczenieProcedury), element.ProcedureCode);
        }
    }
}
