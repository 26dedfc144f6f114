/*
 * Factories that build an IPrintout from parameters and already loaded PrintoutData; the generic
 * form adds a typed overload beside the untyped one.
 */
using Optima.Printing.Printouts;

namespace Optima.Printing.Abstractions.Printouts
{
    public interface IPrintoutFactory<TParameters> : IPrintoutFactory
        where TParameters : IPrintoutParameters
    {
        IPrintout CreatePrintout(TParameters parameters, PrintoutData printoutData);
    }

    public interface IPrintoutFactory
    {
        IPrintout CreatePrintout(IPrintoutParameters parameters, PrintoutData printoutData);
    }
}
