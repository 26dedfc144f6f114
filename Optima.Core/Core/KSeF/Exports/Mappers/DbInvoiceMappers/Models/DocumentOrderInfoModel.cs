/*
 * Order-level values: a decimal amount, an integer price type and an export transaction type. None
 * is nullable, so a new instance holds zero in each.
 */
using Optima.Core.KSeF.Exports.Dto.Enums;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentOrderInfoModel
    {
        /// <summary>
        /// DokP_Netto
        /// </summary>
        public decimal OrderGrossAmount { get; set; }

        /// <summary>
        /// DokP_CenaTyp
        /// </summary>
        public int PriceType { get; set; }

        /// <summary>
        /// TRN_PLAFON
        /// </summary>
        public ExportTransactionType ExportType { get; set; }
    }
}
