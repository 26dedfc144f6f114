/*
 * Loads a printout definition's data and reports its print engine type, both asynchronously from
 * the same PrintoutDefinitionInfo.
 */
using Optima.Printing.Enums;
using Optima.Printing.Parameters;
using Optima.Printing.Printouts;
using System.Threading.Tasks;

namespace Optima.Printing.Abstractions.Services
{
    public interface IPrintoutDataLoader
    {
        Task<PrintoutData> Load(PrintoutDefinitionInfo printoutDefinitionInfo);
        Task<PrintoutEngineType> GetPrintoutEngineType(PrintoutDefinitionInfo printoutDefinitionInfo);
    }
}
