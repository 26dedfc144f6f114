/*
 * Creates a printout asynchronously from parameters alone, unlike IPrintoutFactory, which also
 * takes PrintoutData.
 */
using Optima.Printing.Abstractions.Printouts;
using System.Threading.Tasks;

namespace Optima.Printing.Abstractions.Services
{
    public interface IGeneralPrintoutFactory
    {
        Task<IPrintout> CreatePrintout(IPrintoutParameters parameters);
    }
}
