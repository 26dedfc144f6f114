/*
 * Lists cargo packaging kinds with implicit values, None being 0. Values follow declaration order,
 * so inserting a member shifts every later value.
 */
namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    public enum KsefCargoType
    {
        None,
        Drum,
        Barrel,
        Cylinder,
        Carton,
        Canister,
        Cage,
        Container,
        Basket,
        Crate,
        CollectivePackaging,
        Parcel,
        Package,
        Pallet,
        Tank,
        BulkContainerSolid,
        BulkContainerLiquid,
        Box,
        Can,
        Chest,
        Sack
    }
}
