/*
 * Base factory that funnels both CreatePrintout overloads into the one abstract
 * CreatePrintoutCore.
 */
using Optima.Printing.Printouts;

namespace Optima.Printing.Abstractions.Printouts
{
    public abstract class PrintoutFactoryBase<TParameters> : IPrintoutFactory<TParameters>
        where TParameters : IPrintoutParameters
    {
        protected abstract IPrintout CreatePrintoutCore(TParameters parameters, PrintoutData printoutData);

        public IPrintout CreatePrintout(TParameters parameters, PrintoutData printoutData)
        {
            return CreatePrintoutCore(parameters, printoutData);
        }

        public IPrintout CreatePrintout(IPrintoutParameters parameters, PrintoutData printoutData)
        {
            // The cast makes the typed overload the better match, so this does not call itself;
            // parameters of another type throw InvalidCastException.
            return CreatePrintout((TParameters)parameters, printoutData);
        }
    }
}
