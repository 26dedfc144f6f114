/*
 * Holds the parsed, internal form of a cascade printout. A definition owns recordsets; each
 * recordset carries a data query, flags for skipping filter and sorting, and its sub-printouts.
 * Each sub-printout pairs a print condition with the definition info of the printout to run. All
 * properties are getter-only and keep the collection references passed in.
 */
using System.Collections.Generic;
using Optima.Printing.Parameters;

namespace Optima.Printing.Cascade
{
    internal class CascadePrintoutDefinition
    {
        public CascadePrintoutDefinition(ICollection<CascadePrintoutRecordset> recordSets)
        {
            RecordSets = recordSets;
        }

        public ICollection<CascadePrintoutRecordset> RecordSets { get; }
    }

    internal class CascadePrintoutRecordset
    {
        public CascadePrintoutRecordset(string dataQuery, bool ignoreFilter, bool ignoreSorting,
            ICollection<CascadeSubPrintout> printouts)
        {
            DataQuery = dataQuery;
            IgnoreFilter = ignoreFilter;
            IgnoreSorting = ignoreSorting;
            Printouts = printouts;
        }

        public string DataQuery { get; }
        public bool IgnoreFilter { get; }
        public bool IgnoreSorting { get; }
        public ICollection<CascadeSubPrintout> Printouts { get; }
    }

    internal class CascadeSubPrintout
    {
        public CascadeSubPrintout(string printCondition, PrintoutDefinitionInfo definitionInfo)
        {
            // A null or empty condition becomes "1=1", a SQL condition true for every row, so
            // every sub-printout ends up with a condition that can be evaluated.
            PrintCondition = !string.IsNullOrEmpty(printCondition) ? printCondition : "1=1";
            DefinitionInfo = definitionInfo;
        }

        public string PrintCondition { get; }
        public PrintoutDefinitionInfo DefinitionInfo { get; }
    }
}
