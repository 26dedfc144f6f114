/*
 * Supplies the parameters for one sub-printout, given that sub-printout's definition info and an
 * engine type.
 */
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Enums;
using Optima.Printing.Parameters;

namespace Optima.Printing.Cascade.Services
{
    public interface ICascadeSubPrintoutParametersProvider
    {
        IPrintoutParameters GetPrintoutParameters(PrintoutDefinitionInfo printoutDefinitionInfo,
            PrintoutEngineType engineType);
    }
}
