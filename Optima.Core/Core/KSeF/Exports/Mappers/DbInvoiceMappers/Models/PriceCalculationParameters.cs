/*
 * Groups the inputs for a line item price calculation into one value type: prices before and after
 * discount, proforma and correction quantities, tax rate and decimal places. Being a struct, it is
 * copied on assignment, so a copy's changes never reach the original.
 */
using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

public struct PriceCalculationParameters
{
    public int PriceType { get; set; }
    public DocumentKind DocumentKind { get; set; }
    public decimal UnitPriceAfterDiscount { get; set; }
    public decimal UnitPriceAfterDiscountProforma { get; set; }
    public decimal UnitPriceBeforeDiscount { get; set; }
    public decimal TaxRate { get; set; }
    public decimal LineValue { get; set; }
    public decimal QuantityProforma { get; set; }
    public decimal QuantityCorrection { get; set; }
    public int DocumentCorrectionType { get; set; }
    public int DecimalPlaces { get; set; }
}
