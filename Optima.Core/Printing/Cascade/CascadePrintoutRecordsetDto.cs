/*
 * JSON shape of one recordset in a cascade definition: a display name, the data query with flags
 * for skipping filter and sorting, and its sub-printouts. Newtonsoft fills it through the
 * [JsonConstructor] constructor, matching JSON properties to parameter names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Optima.Printing.Cascade
{
    public class CascadePrintoutRecordsetDto
    {
        [JsonConstructor]
        public CascadePrintoutRecordsetDto(string displayName, string dataQuery, bool ignoreFilter, bool ignoreSorting,
            ICollection<CascadeSubPrintoutDto> printouts)
        {
            DisplayName = displayName;
            DataQuery = dataQuery;
            IgnoreFilter = ignoreFilter;
            IgnoreSorting = ignoreSorting;
            Printouts = printouts;
        }

        public string DisplayName { get; }
        public string DataQuery { get; }
        public bool IgnoreFilter { get; }
        public bool IgnoreSorting { get; }
        public ICollection<CascadeSubPrintoutDto> Printouts { get; }
    }
}
