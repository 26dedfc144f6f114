/*
 * A mutable row object: Dapper fills it from the query columns, and the loader then sets Id,
 * PrintoutDefinitionType and the decoded bytes.
 */
using Optima.Printing.Enums;

namespace Optima.Printing.Printouts
{
    public class PrintoutData
    {
        public int Id { get; set; }
        public PrintoutDefinitionType PrintoutDefinitionType { get; set; }
        public string Parameters { get; set; }
        /// <summary>
        /// The stored definition text, still encoded; the decoded form is PrintoutDefinitionBytes.
        /// </summary>
        public string PrintoutDefinition { get; set; }
        public bool IsCompressed { get; set; }
        public PrintoutEngineType PrintoutEngineType { get; set; }
        public byte[] PrintoutDefinitionBytes { get; set; }
        public bool IgnoreApplicationFilter { get; set; }
        public bool IgnoreApplicationSorting { get; set; }
    }
}
