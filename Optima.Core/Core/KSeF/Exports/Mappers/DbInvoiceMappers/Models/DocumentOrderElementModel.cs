using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// One order line as read from the database; ProductEAN and CNCode have no default and may stay
    /// null, unlike the other strings.
    /// </summary>
    public class DocumentOrderElementModel
    {
        /// <summary>
        /// Nazwa
        /// </summary>
        public string ProductName { get; set; } = "";

        /// <summary>
        /// Kod
        /// </summary>
        public string ProductCode { get; set; } = "";

        /// <summary>
        /// TowRodzaj
        /// </summary>
        public ProductType ProductType { get; set; }

        /// <summary>
        /// ElemOfertyP1
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// Jm
        /// </summary>
        public string Unit { get; set; } = "";

        /// <summary>
        /// DokP_Ilosc
        /// </summary>
        public decimal QuantityInUnits { get; set; }

        /// <summary>
        /// MetodaKasowa
        /// </summary>
        public int? SplitPay { get; set; }

        /// <summary>
        /// Kod kreskowy
        /// </summary>
        public string ProductEAN { get; set; }

        /// <summary>
        /// Kod Scalony
        /// </summary>
        public string CNCode { get; set; }

        /// <summary>
        /// TRE_PrcWn
        /// </summary>
        public int PriceWithFourDecimals { get; set; }

        /// <summary>
        /// TRE_TCenaPo
        /// </summary>
        public decimal PriceAfterDiscount { get; set; }

        /// <summary>
        /// Stawka
        /// </summary>
        public decimal VatRate { get; set; }

        /// <summary>
        /// DokP_NettoP
        /// </summary>
        public decimal NetValueInCurrency { get; set; }

        /// <summary>
        /// DokP_BruttoP
        /// </summary>
        public decimal GrossValueInCurrency { get; set; }

        /// <summary>
        /// VATwUdostepnPrz
        /// </summary>
        public int VatFlag { get; set; }

        /// <summary>
        /// TRE_Pole2
        /// </summary>
        public string GTUCode { get; set; } = "";

        /// <summary>
        /// TRE_Pole10
        /// </summary>
        public string ProcedureCode { get; set; } = "";
    }
}
