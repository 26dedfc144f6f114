namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public enum KsefTransportType
    {
        /// <summary>
        /// The value 6 is skipped: FixedTransportInstallations is set explicitly to 7.
        /// </summary>
        Other,        // value 0
        Sea,          // value 1
        Rail,         // value 2
        Road,         // value 3
        Air,          // value 4
        PostalShipment, // value 5
        FixedTransportInstallations = 7, // value 7
        InlandWaterway = 8    // value 8
    }
}
