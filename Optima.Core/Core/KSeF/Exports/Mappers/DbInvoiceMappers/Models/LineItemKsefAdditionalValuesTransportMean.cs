/*
 * Holds the transport-mean details attached to a KSeF export line item as a mutable data holder
 * whose only behavior is the constructor's defaults.
 */
using System;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models;

public class LineItemKsefAdditionalValuesTransportMean
{
    public int TransportMeanType { get; set; }
    public string Mileage { get; set; }
    public string VehicleType { get; set; }
    public string VIN_Identifier { get; set; }
    public string BodyNumber_Identifier { get; set; }
    public string ChassisNumber_Identifier { get; set; }
    public string FrameNumber_Identifier { get; set; }
    public string WorkingHours { get; set; }
    public string HullNumber { get; set; }
    public string SerialNumber { get; set; }
    public DateTime ApprovalDate { get; set; }
    public string Brand { get; set; }
    public string Model { get; set; }
    public string Color { get; set; }
    public string RegistrationNumber { get; set; }
    public string ProductionYear { get; set; }

    /// <summary>
    /// Sets every string property to an empty string, so unset text fields read as empty rather
    /// than null; TransportMeanType and ApprovalDate keep their type defaults, 0 and
    /// DateTime.MinValue, so an unset approval date cannot be told apart from a real MinValue.
    /// </summary>
    public LineItemKsefAdditionalValuesTransportMean()
    {
        Mileage = string.Empty;
        VehicleType = string.Empty;
        VIN_Identifier = string.Empty;
        BodyNumber_Identifier = string.Empty;
        ChassisNumber_Identifier = string.Empty;
        FrameNumber_Identifier = string.Empty;
        WorkingHours = string.Empty;
        HullNumber = string.Empty;
        SerialNumber = string.Empty;
        Brand = string.Empty;
        Model = string.Empty;
        Color = string.Empty;
        RegistrationNumber = string.Empty;
        ProductionYear = string.Empty;
    }
}
