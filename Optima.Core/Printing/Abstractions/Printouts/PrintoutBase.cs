/*
 * Base printout that owns dynamic parameter handling and the output-format check, leaving
 * subclasses to implement the Core methods and GetDynamicParametersFromDefinition. On first use
 * the definition's parameters are combined by DynamicLanguagePrintoutHelper with the dynamic
 * variables and printout data, and the helper then picks the entries the user still has to supply.
 * Each output call overlays those user-supplied entries on the rest and hands the merged
 * dictionary to the matching Core method.
 */
using Microsoft.Extensions.Logging;
using Optima.Printing.Core.Helpers;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Enums;
using Optima.Printing.Printouts;
using Optima.Results;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Printing.Abstractions.Printouts
{
    public abstract class PrintoutBase<TPrintoutParameters> : IPrintout
        where TPrintoutParameters : IPrintoutParameters
    {
        private readonly ILogger _logger;
        private readonly PrintoutData _printoutData;
        private readonly TPrintoutParameters _parameters;
        private readonly DynamicLanguagePrintoutHelper _dynamicParameterPrintoutManager;
        /// <summary>
        /// Same dictionary instance the parameters expose, so AddOrUpdateDynamicVariable writes
        /// into the caller's parameters object.
        /// </summary>
        private readonly IDictionary<string, DynamicVariable> _dynamicVariables;
        /// <summary>
        /// Built on first read of DynamicParameters, not in the constructor, so the abstract
        /// GetDynamicParametersFromDefinition never runs before a derived constructor finishes.
        /// </summary>
        private readonly Lazy<IDictionary<string, DynamicParameter>> _dynamicParameters;
        /// <summary>
        /// Cache behind MissingParameters: null until first read and not rebuilt afterwards, even
        /// when DynamicParameters entries change.
        /// </summary>
        private IDictionary<string, DynamicParameter> _missingParameters;

        protected PrintoutBase(TPrintoutParameters parameters, PrintoutData printoutData, IDynamicLanguageFactory dynamicLanguageFactory, ILogger logger)
        {
            _dynamicParameterPrintoutManager = new DynamicLanguagePrintoutHelper(dynamicLanguageFactory);

            _logger = logger;
            _parameters = parameters;
            _printoutData = printoutData;
            _dynamicVariables = _parameters.DynamicVariables;
            _dynamicParameters = new Lazy<IDictionary<string, DynamicParameter>>(InitializeDynamicParameters);
        }

        public abstract IReadOnlyCollection<PrintoutFileFormat> PossibleOutputFileTypes { get; }

        public virtual IDictionary<string, DynamicParameter> MissingParameters
        {
            get
            {
                // The first read also forces the lazy build of DynamicParameters;
                // ProvideMissingParameters later replaces values inside this same cached
                // dictionary.
                if (_missingParameters == null)
                {
                    _missingParameters = _dynamicParameterPrintoutManager.GetMissingParametersToBeProvidedByUser(DynamicParameters);
                }
                return _missingParameters;
            }
        }

        protected IDictionary<string, DynamicVariable> DynamicVariables
        {
            get
            {
                return _dynamicVariables;
            }
        }

        protected IDictionary<string, DynamicParameter> DynamicParameters
        {
            get
            {
                return _dynamicParameters.Value;
            }
        }

        /// <summary>
        /// Set only by SetFilter, which stores "1=1" for a null or empty filter; null before that
        /// call.
        /// </summary>
        protected string Filter { get; private set; }

        /// <summary>
        /// Set only by SetSorting, which turns null into an empty string; null before the first
        /// call.
        /// </summary>
        protected string Sorting { get; private set; }

        protected bool OverwriteDefinitionFilter { get; private set; }

        public async Task<Result<Stream>> CreateStreamAsync(PrintoutFileFormat printoutFileType, CancellationToken cancellationToken = default(CancellationToken))
        {
            // An unsupported format raises InvalidOperationException instead of a failed Result;
            // thrown inside an async method, it surfaces when the returned task is awaited.
            ThrowIfGivenFileTypeIsNotPossibleOutput(printoutFileType);
            var dynamicParametersToUse = GetCompleteDynamicParameters();
            return await CreateStreamAsyncCore(printoutFileType, dynamicParametersToUse, cancellationToken);
        }

        public async Task<Result> ExportToFileAsync(
            PrintoutFileFormat printoutFileType,
            string outputFile,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            ThrowIfGivenFileTypeIsNotPossibleOutput(printoutFileType);
            var dynamicParametersToUse = GetCompleteDynamicParameters();
            return await ExportToFileAsyncCore(printoutFileType, outputFile, dynamicParametersToUse, cancellationToken);
        }

        public async Task<Result> PrintToDeviceAsync(DevicePrintingSettings settings, CancellationToken cancellationToken = default(CancellationToken))
        {
            var dynamicParametersToUse = GetCompleteDynamicParameters();
            return await PrintToDeviceAsyncCore(settings, dynamicParametersToUse, cancellationToken);
        }

        /// <summary>
        /// Only keys already in MissingParameters are taken, and each taken value is cloned so the
        /// caller's object is not shared. Example: missing A and B, provided B and C, gives a clone
        /// of B in place of the old B; C is ignored and A keeps its value.
        /// </summary>
        public virtual void ProvideMissingParameters(IDictionary<string, DynamicParameter> providedParameters)
        {
            var parametersToUpdate = new Dictionary<string, DynamicParameter>();
            foreach (var missingParameter in MissingParameters)
            {
                if (providedParameters.TryGetValue(missingParameter.Key, out DynamicParameter newValue))
                {
                    parametersToUpdate[missingParameter.Key] = (DynamicParameter)newValue.Clone();
                }
            }

            // Writes wait until the first loop ends so MissingParameters is not modified while it
            // is being enumerated.
            foreach (var parameterToUpdate in parametersToUpdate)
            {
                MissingParameters[parameterToUpdate.Key] = parameterToUpdate.Value;
            }
        }

        public virtual void SetFilter(string filter, bool overwriteDefinitionFilter = false)
        {
            // Filter falls back to "1=1", but the variable and parameter below receive the raw
            // argument, which may be null or empty.
            Filter = !string.IsNullOrEmpty(filter) ? filter : "1=1";
            OverwriteDefinitionFilter = overwriteDefinitionFilter;
            // The variable is written first, so if DynamicParameters has not been built yet, the
            // build triggered on the next line already sees it.
            AddOrUpdateDynamicVariable("CDN_FiltrAplikacji", filter, DynamicVariableValueType.String, DynamicVariableValueRange.ExecutionVariable);
            UpdateDynamicParameterIfExists("CDN_FiltrAplikacji", filter);
        }

        public virtual void SetSorting(string sorting, bool overwriteDefinitionSorting = false)
        {
            Sorting = !string.IsNullOrEmpty(sorting) ? sorting : string.Empty;
        }

        protected void UpdateDynamicParameterIfExists(string name, object value)
        {
            // Keys are matched in upper case, e.g. "CDN_FiltrAplikacji" is looked up as
            // "CDN_FILTRAPLIKACJI"; an absent parameter leaves everything unchanged.
            if (!DynamicParameters.TryGetValue(name.ToUpper(), out DynamicParameter parameter))
            {
                return;
            }

            switch (parameter.ValueType)
            {
                case DynamicParameterValueType.Boolean:
                {
                    parameter.BooleanValue = Convert.ToBoolean(value);
                    break;
                }
                // Date, DateTime and Time all go to DateTimeValue; Convert.ToDateTime maps null to
                // DateTime.MinValue and parses strings with the current culture.
                case DynamicParameterValueType.Date:
                {
                    parameter.DateTimeValue = Convert.ToDateTime(value);
                    break;
                }
                case DynamicParameterValueType.DateTime:
                {
                    parameter.DateTimeValue = Convert.ToDateTime(value);
                    break;
                }
                case DynamicParameterValueType.Time:
                {
                    parameter.DateTimeValue = Convert.ToDateTime(value);
                    break;
                }
                default:
                {
                    parameter.Value = value;
                    break;
                }
            }
        }

        protected void AddOrUpdateDynamicVariable(string name, object value, DynamicVariableValueType valueType, DynamicVariableValueRange valueRange)
        {
            if (!DynamicVariables.TryGetValue(name.ToUpper(), out DynamicVariable variable))
            {
                // A new variable keeps the name as given and its value, then still passes through
                // the switch, which sets the typed value again.
                variable = new DynamicVariable(name, value, valueType, valueRange);
            }

            switch (valueType)
            {
                // Only Date and Boolean get typed properties here; every other kind, String
                // included, is stored in Value.
                case DynamicVariableValueType.Date:
                {
                    variable.DateTimeValue = Convert.ToDateTime(value);
                    break;
                }
                case DynamicVariableValueType.Boolean:
                {
                    variable.BooleanValue = Convert.ToBoolean(value);
                    break;
                }
                default:
                {
                    variable.Value = value;
                    break;
                }
            }

            DynamicVariables[name.ToUpper()] = variable;
        }

        protected IDictionary<string, DynamicParameter> GetCompleteDynamicParameters()
        {
            var dynamicParameters = DynamicParameters;
            // User-supplied missing entries win over same-named ones from DynamicParameters, and
            // the result is a new dictionary holding the same parameter objects. Example: missing
            // {X: user}, dynamic {X: definition, Y: definition} gives {X: user, Y: definition}.
            return MissingParameters.Concat(dynamicParameters.Where(kvp => !MissingParameters.ContainsKey(kvp.Key))).ToDictionary(x => x.Key, x => x.Value);
        }

        protected abstract Task<Result<Stream>> CreateStreamAsyncCore(PrintoutFileFormat printoutFileType, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default(CancellationToken));

        protected abstract Task<Result> ExportToFileAsyncCore(
            PrintoutFileFormat printoutFileType,
            string outputFile,
            IDictionary<string, DynamicParameter> dynamicParameters,
            CancellationToken cancellationToken = default(CancellationToken));

        protected abstract Task<Result> PrintToDeviceAsyncCore(DevicePrintingSettings settings, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Called once, lazily, by InitializeDynamicParameters; its result goes through the helper
        /// before subclasses see it as DynamicParameters.
        /// </summary>
        protected abstract IDictionary<string, DynamicParameter> GetDynamicParametersFromDefinition();

        private void ThrowIfGivenFileTypeIsNotPossibleOutput(PrintoutFileFormat printoutFileType)
        {
            if (!PossibleOutputFileTypes.Contains(printoutFileType))
            {
                throw new InvalidOperationException($"Current print engine cannot create a file with file type: {printoutFileType}");
            }
        }

        private IDictionary<string, DynamicParameter> InitializeDynamicParameters()
        {
            var definitionDynamicParameters = GetDynamicParametersFromDefinition();
            // The helper also receives the parameters stored with the printout data, whether the
            // definition is Standard, and the printout Id.
            var finalDynamicParameters = _dynamicParameterPrintoutManager.GetDynamicParametersForPrintout(definitionDynamicParameters, DynamicVariables, _printoutData.Parameters, _printoutData.PrintoutDefinitionType == PrintoutDefinitionType.Standard, _printoutData.Id);
            return finalDynamicParameters;
        }

        #region Dispose Pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Override point for derived classes; the base holds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion
    }
}
