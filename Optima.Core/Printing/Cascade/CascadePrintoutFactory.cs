/*
 * Builds cascade printouts from stored printout data. CreatePrintoutCore decodes the definition
 * bytes into the JSON DTO, maps that DTO onto the internal definition types, and hands the result
 * to a new CascadePrintout. That printout also receives the parameters, the loaded data and the
 * injected services. The mapping drops the display names carried by the DTOs and lets
 * CascadeSubPrintout replace an empty print condition with "1=1". Both loggers come from the one
 * logger factory passed to the constructor.
 */
using System.Linq;
using Microsoft.Extensions.Logging;
using Optima.Base.Abstractions.Database;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.Cascade.Parameters;
using Optima.Printing.Cascade.Services;
using Optima.Printing.Printouts;
using Optima.Utils.DynamicLanguage.Services;

namespace Optima.Printing.Cascade
{
    internal class CascadePrintoutFactory : PrintoutFactoryBase<CascadePrintoutParameters>
    {
        private readonly IDbConnectionFactory _dbConnectionFactory;
        private readonly ILogger<CascadePrintoutFactory> _factoryLogger;
        /// <summary>
        /// Logger under the CascadePrintout category, passed to each printout this factory creates.
        /// </summary>
        private readonly ILogger<CascadePrintout> _printoutLogger;
        private readonly IDynamicLanguageFactory _dynamicLanguageFactory;
        private readonly IGeneralPrintoutFactory _generalPrintoutFactory;
        private readonly IPrintoutDataLoader _printoutDataLoader;
        private readonly ICascadeSubPrintoutParametersProvider _parametersProvider;

        public CascadePrintoutFactory(IDynamicLanguageFactory dynamicLanguageFactory,
            IGeneralPrintoutFactory generalPrintoutFactory, IDbConnectionFactory dbConnectionFactory,
            ICascadeSubPrintoutParametersProvider parametersProvider,
            IPrintoutDataLoader printoutDataLoader,
            ILoggerFactory loggerFactory)
        {
            _dynamicLanguageFactory = dynamicLanguageFactory;
            _generalPrintoutFactory = generalPrintoutFactory;
            _dbConnectionFactory = dbConnectionFactory;
            _parametersProvider = parametersProvider;
            _printoutDataLoader = printoutDataLoader;
            _factoryLogger = loggerFactory.CreateLogger<CascadePrintoutFactory>();
            _printoutLogger = loggerFactory.CreateLogger<CascadePrintout>();
        }

        protected override IPrintout CreatePrintoutCore(CascadePrintoutParameters parameters, PrintoutData printoutData)
        {
            // Text that is not valid JSON makes Newtonsoft throw here, before any printout object
            // is built.
            var printoutDefinitionDto = CascadePrintoutDefinitionDto.Deserialize(printoutData.PrintoutDefinitionBytes);
            var printoutDefinition = CreateCascadePrintoutDefinitionFromDto(printoutDefinitionDto);

            return new CascadePrintout(parameters, printoutData, printoutDefinition, _dynamicLanguageFactory,
                _dbConnectionFactory, _generalPrintoutFactory, _parametersProvider, _printoutDataLoader, _printoutLogger);
        }

        private CascadePrintoutDefinition CreateCascadePrintoutDefinitionFromDto(
            CascadePrintoutDefinitionDto printoutDefinitionDto)
        {
            // ToList runs the mapping once, so the definition holds a finished list rather than a
            // lazy query that would run again on each enumeration. A null RecordSets makes Select
            // throw ArgumentNullException.
            var recordsets =
                printoutDefinitionDto
                    .RecordSets
                    .Select(CreateCascadePrintoutRecordsetFromDto)
                    .ToList();

            return new CascadePrintoutDefinition(recordsets);
        }

        private CascadePrintoutRecordset CreateCascadePrintoutRecordsetFromDto(
            CascadePrintoutRecordsetDto recordsetDto)
        {
            // DisplayName is not carried over, because the internal recordset and sub-printout
            // types have no such property.
            var printouts = recordsetDto
                .Printouts
                .Select(subPrintoutDto =>
                    new CascadeSubPrintout(subPrintoutDto.PrintCondition, subPrintoutDto.DefinitionInfo))
                .ToList();

            return new CascadePrintoutRecordset(recordsetDto.DataQuery, recordsetDto.IgnoreFilter,
                recordsetDto.IgnoreSorting,
                printouts);
        }
    }
}
