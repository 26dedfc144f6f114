using Priteno.Printing.Abstractions.Printouts;
using Priteno.Printing.Enums;
using Priteno.Printing.Parameters;

namespace Priteno.Printing.Cascade.Services
{
    /// <summary>
    /// Supplies parameters for a sub-printout of the given engine type.
    /// </summary>
    public interface ICascadeSubPrintoutParametersProvider
    {
        IPrintoutParameters GetPrintoutParameters(PrintoutDefinitionInfo printoutDefinitionInfo,
            PrintoutEngineType engineType);
    }
}
