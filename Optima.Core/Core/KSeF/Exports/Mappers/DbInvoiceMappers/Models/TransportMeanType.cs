/*
 * Lists transport means kinds with implicit values, None being 0 and the default.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public enum TransportMeanType
    {
        None,
        LandVehicle,
        WaterVessel,
        Aircraft
    }
}
