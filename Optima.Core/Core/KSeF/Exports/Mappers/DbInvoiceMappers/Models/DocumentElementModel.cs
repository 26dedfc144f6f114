/*
 * Describes one document line (product data, VAT, prices, quantities, values and codes) as
 * settable properties with no logic. Strings start empty and numbers start at zero, so missing
 * data reads as empty or 0 rather than null.
 */
using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentElementModel
    {
        public int LineNumber { get; set; }
        public string ProductName { get; set; } = string.Empty;
        public string ProductEAN { get; set; } = string.Empty;
        public string ProductCode { get; set; } = string.Empty;
        public string ProductDescription { get; set; } = string.Empty;
        /// <summary>
        /// An unset ProductType takes the enum's zero value.
        /// </summary>
        public ProductType ProductType { get; set; }
        public string ProductPKWIU { get; set; } = string.Empty;
        public decimal VATRate { get; set; }
        public short VATFlag { get; set; }
        public decimal InitialPriceInDocCurrency { get; set; }
        public decimal TransactionPriceInDocCurrency { get; set; }
        public string Unit { get; set; } = string.Empty;
        public decimal QuantityInPrintedUnits { get; set; }
        public decimal QuantityInPrintedUnitsForCorrection { get; set; }
        public decimal NetValueInCurrency { get; set; }
        public decimal GrossValueInCurrency { get; set; }
        public string CNCode { get; set; } = string.Empty;
        public decimal ProformaElementPrice { get; set; }
        public decimal ProformaElementQuantity { get; set; }
        /// <summary>
        /// Nullable, so an unset value (null) stays distinguishable from an explicit 0, unlike the
        /// other numeric fields.
        /// </summary>
        public int? SplitPay { get; set; }
        /// <summary>
        /// Typed as int rather than bool; it reads 0 when unset.
        /// </summary>
        public int PriceWithFourDecimals { get; set; }
        public string GTUCode { get; set; } = string.Empty;
        public string ProcedureCode { get; set; } = string.Empty;
        public string KSeFAdditionalValues { get; set; } = string.Empty;
    }
}
