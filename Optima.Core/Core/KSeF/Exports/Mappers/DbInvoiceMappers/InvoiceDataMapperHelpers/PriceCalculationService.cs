/*
 * Derives the net and gross unit price of an invoice line for export from a
 * PriceCalculationParameters bundle, choosing a formula first by document kind and then, for every
 * other kind, by correction type. Advance invoices start from the proforma unit price. Advance
 * value corrections and quantity corrections divide the line value by a quantity. Price and value
 * corrections use the difference between the unit price after and before. PriceType says whether
 * the stored prices are net or gross, so each branch either rounds the price as it is or adds or
 * strips VAT, with TaxRate given in percent. Both methods only read their argument and share no
 * state.
 */
using System;
using Optima.Core.KSeF.Exports.Dto.Enums;
using Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.InvoiceDataMapperHelpers
{
    public static class PriceCalculationService
    {
        /// <summary>
        /// Calculate net price based on calculation parameters
        /// </summary>
        public static decimal CalculateNetPrice(PriceCalculationParameters parameters)
        {
            // Math.Round on a decimal rounds a midpoint to the even digit, so 2.345 at two places
            // becomes 2.34.
            switch (parameters.DocumentKind)
            {
                case DocumentKind.SalesInvoiceAdvanceInvoice:
                    if (parameters.PriceType == KSeFPriceConsts.GROSS)
                    {
                        // Strips VAT from a gross price by taking out the rate/(100+rate) share,
                        // so 123.00 at 23% gives 123.00 - 123.00*23/123 = 100.00.
                        return Math.Round(parameters.UnitPriceAfterDiscountProforma -
                                          parameters.UnitPriceAfterDiscountProforma *
                                          (parameters.TaxRate / (100 + parameters.TaxRate)),
                            parameters.DecimalPlaces);
                    }

                    return Math.Round(parameters.UnitPriceAfterDiscountProforma, parameters.DecimalPlaces);

                case DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection:
                    // QuantityProforma must be non-zero, since decimal division by zero throws
                    // DivideByZeroException; a line value of 300.00 over 3 gives 100.00, and the
                    // gross method uses the same formula.
                    return Math.Round(parameters.LineValue / parameters.QuantityProforma, parameters.DecimalPlaces);

                default:
                    switch (parameters.DocumentCorrectionType)
                    {
                        case DocumentCorrectionType.QuantityAndValue:
                        case DocumentCorrectionType.Quantity:
                            // The corrected line value is divided by the corrected quantity, so
                            // -200.00 over -2 gives 100.00; a zero QuantityCorrection throws.
                            return Math.Round(parameters.LineValue / parameters.QuantityCorrection,
                                parameters.DecimalPlaces);

                        case DocumentCorrectionType.GrossUnitPrice:
                        case DocumentCorrectionType.NetUnitPrice:
                        case DocumentCorrectionType.NetValue:
                            if (parameters.PriceType == KSeFPriceConsts.NET)
                            {
                                // The correction price is the change in unit price: 90.00 after
                                // and 100.00 before gives -10.00.
                                return Math.Round(
                                    parameters.UnitPriceAfterDiscount - parameters.UnitPriceBeforeDiscount,
                                    parameters.DecimalPlaces);
                            }

                            // A gross difference is netted the same way as an advance price, so
                            // -12.30 at 23% gives -12.30 + 2.30 = -10.00.
                            return Math.Round(parameters.UnitPriceAfterDiscount -
                                              parameters.UnitPriceBeforeDiscount -
                                              ((parameters.UnitPriceAfterDiscount -
                                                parameters.UnitPriceBeforeDiscount) *
                                               (parameters.TaxRate / (100 + parameters.TaxRate))),
                                parameters.DecimalPlaces);

                        default:
                            if (parameters.PriceType == KSeFPriceConsts.NET)
                            {
                                return Math.Round(parameters.UnitPriceAfterDiscount, parameters.DecimalPlaces);
                            }

                            // Only the VAT share is rounded before it is subtracted from the
                            // unrounded price, so the result keeps the scale of
                            // UnitPriceAfterDiscount; 123.00 at 23% gives 123.00 - 23.00 = 100.00.
                            return parameters.UnitPriceAfterDiscount -
                                   Math.Round(
                                       parameters.UnitPriceAfterDiscount *
                                       (parameters.TaxRate / (100 + parameters.TaxRate)),
                                       parameters.DecimalPlaces);
                    }
            }
        }

        /// <summary>
        /// Calculate gross price based on calculation parameters
        /// </summary>
        public static decimal CalculateGrossPrice(PriceCalculationParameters parameters)
        {
            switch (parameters.DocumentKind)
            {
                case DocumentKind.SalesInvoiceAdvanceInvoice:
                    if (parameters.PriceType == KSeFPriceConsts.NET)
                    {
                        // Adds rate/100 of the net price, so 100.00 at 23% gives 123.00.
                        return Math.Round(parameters.UnitPriceAfterDiscountProforma +
                                          parameters.UnitPriceAfterDiscountProforma * (parameters.TaxRate / 100),
                            parameters.DecimalPlaces);
                    }

                    // The price is already gross, so only rounding is needed.
                    return Math.Round(parameters.UnitPriceAfterDiscountProforma, parameters.DecimalPlaces);

                case DocumentKind.SalesInvoiceAdvanceInvoiceValueCorrection:
                    return Math.Round(parameters.LineValue / parameters.QuantityProforma, parameters.DecimalPlaces);

                default:
                    switch (parameters.DocumentCorrectionType)
                    {
                        case DocumentCorrectionType.QuantityAndValue:
                        case DocumentCorrectionType.Quantity:
                            return Math.Round(parameters.LineValue / parameters.QuantityCorrection,
                                parameters.DecimalPlaces);

                        case DocumentCorrectionType.GrossUnitPrice:
                        case DocumentCorrectionType.NetUnitPrice:
                        case DocumentCorrectionType.NetValue:
                            if (parameters.PriceType == KSeFPriceConsts.GROSS)
                            {
                                return Math.Round(
                                    (parameters.UnitPriceAfterDiscount - parameters.UnitPriceBeforeDiscount),
                                    parameters.DecimalPlaces);
                            }

                            // Grosses up the net difference, so -10.00 at 23% gives -10.00 +
                            // (-2.30) = -12.30.
                            return Math.Round((parameters.UnitPriceAfterDiscount - parameters.UnitPriceBeforeDiscount) +
                                              ((parameters.UnitPriceAfterDiscount - parameters.UnitPriceBeforeDiscount) *
                                               (parameters.TaxRate / 100)),
                                parameters.DecimalPlaces);

                        default:
                            if (parameters.PriceType == KSeFPriceConsts.NET)
                            {
                                return Math.Round(
                                    parameters.UnitPriceAfterDiscount +
                                    parameters.UnitPriceAfterDiscount * (parameters.TaxRate / 100),
                                    parameters.DecimalPlaces);
                            }

                            // A gross price is returned without rounding, unlike the net branch
                            // above.
                            return parameters.UnitPriceAfterDiscount;
                    }
            }
        }
    }
}
