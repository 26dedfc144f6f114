/*
 * Per-line extra values: a transport means and a list of additional key/value descriptions.
 */
using System.Collections.Generic;

namespace Optima.Core.KSeF.Exports.Mappers.DbInvoiceMappers.Models
{
    /// <summary>
    /// Neither property has an initializer, so both are null until they are assigned.
    /// </summary>
    public class LineItemKsefAdditionalValuesRoot
    {
        public LineItemKsefAdditionalValuesTransportMean TransportMean { get; set; }

        public List<AdditionalDescription> AdditionalDescriptions { get; set; }
    }
}
