/*
 * Cargo details: a nullable numeric type code plus two strings for another description and
 * packaging. The strings default to empty and the code to null.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public class DocumentKsefValuesCargo
    {
        /// <summary>
        /// tkCechaDefinicjaPrzesylki
        /// </summary>
        public int? CargoType { get; set; }

        /// <summary>
        /// OpisInnejCechyPrzesylki
        /// </summary>
        public string OtherCargoDescription { get; set; } = "";

        /// <summary>
        /// Opakowanie
        /// </summary>
        public string PackagingUnit { get; set; } = "";
    }
}
