// The host's stand-in: the printout engine the host hands in for sPrint definitions (the engine
// itself cannot be had here); its printouts run on the stand-in database (HostPrintout).
using Microsoft.Extensions.Logging;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Printouts;
using Optima.Printing.sPrint.Base;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Utils.DynamicLanguage.Services;

namespace OptimaCore.Example.Host
{
    public class HostPrintoutFactory : PrintoutFactoryBase<SPrintPrintoutParameters>
    {
        private readonly HostDatabase database;
        private readonly IDynamicLanguageFactory dynamicLanguageFactory;
        private readonly ILogger<SPrintPrintout> logger;

        public HostPrintoutFactory(HostDatabase database, IDynamicLanguageFactory dynamicLanguageFactory, ILogger<SPrintPrintout> logger)
        {
            this.database = database;
            this.dynamicLanguageFactory = dynamicLanguageFactory;
            this.logger = logger;
        }

        protected override IPrintout CreatePrintoutCore(SPrintPrintoutParameters parameters, PrintoutData printoutData)
        {
            return new HostPrintout(parameters, printoutData, dynamicLanguageFactory, logger, database);
        }
    }
}
