/*
 * JSON shape of one sub-printout: a display name, the print condition exactly as read (even when
 * empty) and the definition info, all filled through the [JsonConstructor] constructor.
 */
using Newtonsoft.Json;
using Optima.Printing.Parameters;

namespace Optima.Printing.Cascade
{
    public class CascadeSubPrintoutDto
    {
        [JsonConstructor]
        public CascadeSubPrintoutDto(string displayName, string printCondition, PrintoutDefinitionInfo definitionInfo)
        {
            DisplayName = displayName;
            PrintCondition = printCondition;
            DefinitionInfo = definitionInfo;
        }

        public string DisplayName { get; }
        public string PrintCondition { get; }
        public PrintoutDefinitionInfo DefinitionInfo { get; }
    }
}
