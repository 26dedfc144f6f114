/*
 * Builds one combined printout from many child printouts, driven by the rows of SQL data queries.
 * For each record set in the definition, the data query is extended with the cascade's filter, its
 * sorting and one computed column per print condition. The query is run through Dapper, and every
 * row whose condition column equals 1 creates a child printout whose dynamic variables come from
 * that row. The children are built lazily, once, on the first export, stream or device print, and
 * are then reused. For PDF output their pages are merged in order into a single document with
 * PdfSharp.
 */
using Dapper;
using Microsoft.Extensions.Logging;
using Optima.Base.Abstractions.Database;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using Optima.Printing.Cascade.Helpers;
using Optima.Printing.Cascade.Parameters;
using Optima.Printing.Cascade.Services;
using Optima.Printing.DevicePrinting;
using Optima.Printing.Enums;
using Optima.Printing.Extensions;
using Optima.Printing.Helpers.IO;
using Optima.Printing.Printouts;
using Optima.Results;
using Optima.Utils.DynamicLanguage;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Printing.Cascade
{
    /// <summary>
    /// Composite printout that owns its child printouts in _subPrintouts, disposes them itself, and
    /// forwards parameters to them.
    /// </summary>
    internal class CascadePrintout : PrintoutBase<CascadePrintoutParameters>
    {
        /// <summary>
        /// Prefix for the generated print-condition columns. Columns starting with it are removed
        /// from the column list, so they never become dynamic variables or filter placeholders.
        /// </summary>
        private const string PrintConditionColumnBase = "__ConditionResult_";
        private const string FilterDynamicVariableName = "FILTRSQL";
        private const string SortingDynamicVariableName = "CDN_SORTOWANIEAPP";
        private readonly IDbConnectionFactory _dbConnectionFactory;
        private readonly IGeneralPrintoutFactory _generalPrintoutFactory;
        private readonly ICascadeSubPrintoutParametersProvider _parametersProvider;
        private readonly IPrintoutDataLoader _printoutDataLoader;
        private readonly IDynamicLanguageFactory _dynamicLanguageFactory;
        private readonly CascadePrintoutDefinition _cascadePrintoutDefinition;
        private readonly CascadePrintoutParameters _parameters;
        /// <summary>
        /// Null until PrepareSubPrintouts first runs. Null is how the class tells "not built yet"
        /// apart from "built but empty".
        /// </summary>
        private ICollection<IPrintout> _subPrintouts;

        public override IReadOnlyCollection<PrintoutFileFormat> PossibleOutputFileTypes { get; } = new[] { PrintoutFileFormat.Pdf };

        internal CascadePrintout(
            CascadePrintoutParameters parameters,
            PrintoutData printoutData,
            CascadePrintoutDefinition printoutDefinition,
            IDynamicLanguageFactory dynamicLanguageFactory,
            IDbConnectionFactory dbConnectionFactory,
            IGeneralPrintoutFactory generalPrintoutFactory,
            ICascadeSubPrintoutParametersProvider parametersProvider,
            IPrintoutDataLoader printoutDataLoader,
            ILogger<CascadePrintout> logger)
            : base(parameters, printoutData, dynamicLanguageFactory, logger)
        {
            _parameters = parameters;
            _cascadePrintoutDefinition = printoutDefinition;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            _dbConnectionFactory = dbConnectionFactory;
            _generalPrintoutFactory = generalPrintoutFactory;
            _parametersProvider = parametersProvider;
            _printoutDataLoader = printoutDataLoader;
        }

        public override void ProvideMissingParameters(IDictionary<string, DynamicParameter> providedParameters)
        {
            base.ProvideMissingParameters(providedParameters);

            // Before the children exist there is nothing to forward to. Once they are built,
            // PrepareSubPrintouts passes them MissingParameters itself.
            if (_subPrintouts != null)
            {
                foreach (IPrintout subPrintout in _subPrintouts)
                {
                    subPrintout.ProvideMissingParameters(providedParameters);
                }
            }
        }

        public override void SetFilter(string filter, bool overwriteDefinitionFilter = false)
        {
            base.SetFilter(filter, overwriteDefinitionFilter);

            // An empty filter is stored as "1=1", so the filter variable always holds a predicate
            // that can be placed in a WHERE clause.
            filter = !string.IsNullOrEmpty(filter) ? filter : "1=1";

            AddOrUpdateDynamicVariable(FilterDynamicVariableName, filter, DynamicVariableValueType.String, DynamicVariableValueRange.FunctionLocal_Writable_Returned);
            UpdateDynamicParameterIfExists(FilterDynamicVariableName, filter);
        }

        public override void SetSorting(string sorting, bool overwriteDefinitionSorting = false)
        {
            base.SetSorting(sorting, overwriteDefinitionSorting);

            // Unlike the filter, an empty sorting leaves any existing sorting variable unchanged
            // instead of writing a default.
            if (string.IsNullOrEmpty(sorting))
            {
                return;
            }

            AddOrUpdateDynamicVariable(SortingDynamicVariableName, sorting, DynamicVariableValueType.String, DynamicVariableValueRange.FunctionLocal_Writable_Returned);
            UpdateDynamicParameterIfExists(SortingDynamicVariableName, sorting);
        }

        protected override async Task<Result<Stream>> CreateStreamAsyncCore(PrintoutFileFormat printoutFileType, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default)
        {
            // This builds the children here. The ExportToFileAsyncCore call below then finds
            // _subPrintouts already set and skips rebuilding them.
            var cascadePrintResult = await PrepareSubPrintouts(dynamicParameters);
            if (cascadePrintResult.IsFail)
            {
                return Result.Fail<Stream>(cascadePrintResult.Errors);
            }

            // The merged PDF is written to a temporary file and copied into a memory stream before
            // the using block deletes the file. The caller therefore gets a stream that does not
            // depend on the file.
            using (var tempFile = new TemporaryFile())
            {
                var exportResult = await ExportToFileAsyncCore(printoutFileType, tempFile.Filepath, dynamicParameters, cancellationToken);

                if (exportResult.IsFail)
                {
                    return Result.Fail<Stream>(exportResult.Errors);
                }

                return Result.Ok((Stream)await tempFile.ToMemoryStreamAsync(cancellationToken));
            }
        }

        protected override async Task<Result> ExportToFileAsyncCore(PrintoutFileFormat printoutFileType, string outputFile, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default)
        {
            var result = await PrepareSubPrintouts(dynamicParameters);
            if (result.IsFail)
            {
                return result;
            }

            using (var pdfDocument = new PdfDocument())
            {
                var anySucceeded = false;

                // Children are asked for the same format that was requested. Only Pdf is offered,
                // and each result is parsed as a PDF.
                foreach (var subPrintout in _subPrintouts)
                {
                    var subPrintoutPdfResult = await subPrintout.CreateStreamAsync(printoutFileType, cancellationToken);
                    // A child that fails is skipped without stopping the export. The whole export
                    // fails only when every child failed or there were none.
                    if (!subPrintoutPdfResult.IsFail)
                    {
                        anySucceeded = true;

                        using (var stream = subPrintoutPdfResult.Value)
                        {
                            // PdfSharp only allows pages to be added to another document when the
                            // source is opened in Import mode.
                            using (var importedPdf = PdfReader.Open(stream, PdfDocumentOpenMode.Import))
                            {
                                foreach (PdfPage page in importedPdf.Pages)
                                {
                                    pdfDocument.AddPage(page);
                                }
                            }
                        }
                    }
                }

                if (!anySucceeded)
                {
                    return Result.Fail("No subprintouts were created.");
                }

                // The file is saved only when at least one child contributed pages, so a failed
                // run writes no output file.
                pdfDocument.Save(outputFile);
            }

            return Result.Ok();
        }

        protected override async Task<Result> PrintToDeviceAsyncCore(DevicePrintingSettings settings, IDictionary<string, DynamicParameter> dynamicParameters, CancellationToken cancellationToken = default)
        {
            var result = await PrepareSubPrintouts(dynamicParameters);
            if (result.IsFail)
            {
                return result;
            }

            // Each child prints on its own, in build order. Their results are not checked, so this
            // returns Ok once preparation succeeds.
            foreach (var subPrintout in _subPrintouts)
            {
                await subPrintout.PrintToDeviceAsync(settings, cancellationToken);
            }

            return Result.Ok();
        }

        protected override IDictionary<string, DynamicParameter> GetDynamicParametersFromDefinition()
        {
            // The subprintouts already know how to load the parameters whenever it is necessary.
            // It is not valuable to load it differently.
            return new Dictionary<string, DynamicParameter>();
        }

        private async Task<Result> PrepareSubPrintouts(IDictionary<string, DynamicParameter> dynamicParameters, bool force = false)
        {
            // The built children are cached. Later calls return at once unless force is set, even
            // when they pass different dynamicParameters.
            if (!force && _subPrintouts != null)
            {
                return Result.Ok();
            }

            // When a rebuild is forced, the previous children are disposed before the list is
            // replaced.
            _subPrintouts?.ForEach(subPrintout => subPrintout.Dispose());
            var subPrintouts = new List<IPrintout>();

            // Children keep the order of the record sets, then the order of the rows, then the
            // order of the conditions within each row.
            foreach (CascadePrintoutRecordset cascadePrintoutRecordset in _cascadePrintoutDefinition.RecordSets)
            {
                var tempSubPrintouts = await CreateSubPrintoutsFromCascadeSubPrintouts(
                    cascadePrintoutRecordset.Printouts,
                    cascadePrintoutRecordset.DataQuery,
                    _parameters.DynamicVariables,
                    dynamicParameters,
                    cascadePrintoutRecordset.IgnoreFilter,
                    cascadePrintoutRecordset.IgnoreSorting);

                subPrintouts.AddRange(tempSubPrintouts);
            }

            _subPrintouts = subPrintouts;
            // Parameters that the cascade is still missing are handed to each child when it is
            // created. ProvideMissingParameters handles them after that.
            _subPrintouts.ForEach(subPrintout => subPrintout.ProvideMissingParameters(MissingParameters));

            // Nested cascade children are built now, in parallel, each with its own complete
            // parameters. Their whole tree then exists before any export.
            var cascadeSubPrintouts = _subPrintouts.OfType<CascadePrintout>();
            var prepareSubPrintoutsResults = await Task.WhenAll(cascadeSubPrintouts.Select(async printout =>
            {
                return await printout.PrepareSubPrintouts(printout.GetCompleteDynamicParameters());
            }));

            // The nested results form a subset of the children. If there are no children, that
            // subset is empty too, so All returns true and the call fails. If any child exists,
            // the call returns Ok.
            return prepareSubPrintoutsResults.All(result => result.IsFail) && !_subPrintouts.Any()
                ? Result.Fail("No subprintouts were created.")
                : Result.Ok();
        }

        private async Task<ICollection<IPrintout>> CreateSubPrintoutsFromCascadeSubPrintouts(
            ICollection<CascadeSubPrintout> subPrintoutDtos,
            string dataQuery,
            IDictionary<string, DynamicVariable> cascadeDynamicVariables,
            IDictionary<string, DynamicParameter> dynamicParameters,
            bool ignoreFilter,
            bool ignoreSorting)
        {
            var subPrintouts = new List<IPrintout>();

            // The index is taken after Where, so only children with a condition are numbered 0, 1,
            // 2 and so on. Children with a blank condition get no entry. Because the row loop
            // walks only this dictionary's keys, they never create a printout.
            var subPrintoutDtosWithPrintConditionNames = subPrintoutDtos
                .Where(subPrintoutDto => !string.IsNullOrWhiteSpace(subPrintoutDto.PrintCondition))
                .Select((subPrintoutDto, index) => new { subPrintoutDto, index })
                .ToDictionary(x => x.subPrintoutDto, x => GetEvaluatedPrintConditionName(x.index));

            var dataQueryWithPrintConditions = PrepareDataQuery(
                dataQuery,
                subPrintoutDtosWithPrintConditionNames,
                dynamicParameters,
                ignoreFilter,
                ignoreSorting);

            // The cascade's own variables become SQL parameters for the data query. The row values
            // are not included in them.
            var queryParameters = TransformDynamicVariablesToSqlParameters(cascadeDynamicVariables);

            using (var connection = await _dbConnectionFactory.CreateCompanyConnection())
            using (var reader = await connection.ExecuteReaderAsync(dataQueryWithPrintConditions, new DynamicParameters(queryParameters)))
            {
                // GetName is read per ordinal. The condition columns are then dropped, so only the
                // query's real columns remain.
                var columns = Enumerable.Range(0, reader.FieldCount)
                    .Select(reader.GetName)
                    .Where(column => !column.StartsWith(PrintConditionColumnBase))
                    .ToList();

                while (reader.Read())
                {
                    // One variable set is built per row and shared by every child created from
                    // that row.
                    var dynamicVariablesFromDataQueryColumns = TransformDataQueryColumnsToDynamicVariables(columns, reader, dynamicParameters);

                    foreach (var subPrintoutDto in subPrintoutDtosWithPrintConditionNames.Keys)
                    {
                        var currentCondition = subPrintoutDtosWithPrintConditionNames[subPrintoutDto];
                        // The condition column's value is read as text and parsed. A child is
                        // created only when the value is exactly 1, and text that is not an
                        // integer makes int.Parse throw.
                        if (int.Parse(reader[currentCondition].ToString()) == 1)
                        {
                            var subPrintout = await CreatePrintoutFromCascadeSubPrintout(
                                subPrintoutDto,
                                cascadeDynamicVariables,
                                dynamicVariablesFromDataQueryColumns,
                                dynamicParameters,
                                reader,
                                columns);
                            subPrintouts.Add(subPrintout);
                        }
                    }
                }
            }

            return subPrintouts;
        }

        private string PrepareDataQuery(
            string dataQuery,
            IDictionary<CascadeSubPrintout, string> subPrintoutDtosWithPrintConditionNames,
            IDictionary<string, DynamicParameter> dynamicParameters,
            bool ignoreFilter,
            bool ignoreSorting)
        {
            // The filter and sorting used here are the cascade's own Filter and Sorting. Each
            // record set can opt out of either one.
            var dataQueryBuilder = new DataQueryBuilder();

            if (!ignoreFilter)
            {
                dataQueryBuilder.WithFilter(Filter);
            }

            if (!ignoreSorting)
            {
                dataQueryBuilder.WithSorting(Sorting);
            }

            // The map is inverted to generated column name → condition expression. For example,
            // {"__ConditionResult_0": cond}, which the builder adds as columns.
            var printConditionsWithEvaluatedNames = subPrintoutDtosWithPrintConditionNames.ToDictionary(
                x => x.Value,
                x => x.Key.PrintCondition);

            dataQueryBuilder.WithConditionColumns(printConditionsWithEvaluatedNames);

            dataQuery = dataQueryBuilder.Build(dataQuery);

            // Dynamic parameters are substituted after the query has been built, so they also
            // reach the filter, the sorting and the condition expressions.
            dataQuery = FillDataQuery(dataQuery, dynamicParameters);

            return dataQuery;
        }

        private async Task<IPrintout> CreatePrintoutFromCascadeSubPrintout(CascadeSubPrintout cascadeSubPrintout, IDictionary<string, DynamicVariable> cascadeDynamicVariables, IDictionary<string, DynamicVariable> dynamicVariablesFromDataQueryColumns, IDictionary<string, DynamicParameter> dynamicParameters, IDataReader reader, ICollection<string> columns)
        {
            // Each child's parameters come from its definition and the engine type loaded for it.
            // Cascade and row variables are then merged into them before the child is created.
            var printoutParameters = _parametersProvider.GetPrintoutParameters(
                cascadeSubPrintout.DefinitionInfo,
                await _printoutDataLoader.GetPrintoutEngineType(cascadeSubPrintout.DefinitionInfo));

            MergeDynamicVariableDictionaries(printoutParameters.DynamicVariables, cascadeDynamicVariables, dynamicVariablesFromDataQueryColumns);

            var printout = await _generalPrintoutFactory.CreatePrintout(printoutParameters);

            // A FILTRSQL column in the data query overrides the cascade filter for this row. Its
            // value is read from the merged variables, where the row value has replaced any
            // defined one.
            if (columns.Any(column => string.Equals(column, FilterDynamicVariableName, StringComparison.OrdinalIgnoreCase)))
            {
                var dynamicVariableFilter = printoutParameters.DynamicVariables[FilterDynamicVariableName].Value?.ToString();
                var filledFilter = FillFilterField(dynamicVariableFilter, dynamicParameters, reader, columns);
                printout.SetFilter(filledFilter);
            }
            else if (!string.IsNullOrEmpty(Filter))
            {
                var dynamicVariableFilter = Filter;
                var filledFilter = FillFilterField(dynamicVariableFilter, dynamicParameters, reader, columns);
                printout.SetFilter(filledFilter);
            }

            // Sorting follows the same precedence as the filter. No row values are substituted
            // into it.
            if (columns.Any(column => string.Equals(column, SortingDynamicVariableName, StringComparison.OrdinalIgnoreCase)))
            {
                var dynamicVariableSorting = printoutParameters.DynamicVariables[SortingDynamicVariableName].Value?.ToString();
                printout.SetSorting(dynamicVariableSorting);
            }
            else if (!string.IsNullOrEmpty(Sorting))
            {
                var dynamicVariableSorting = Sorting;
                printout.SetSorting(dynamicVariableSorting);
            }

            return printout;
        }

        private Dictionary<string, DynamicVariable> TransformDataQueryColumnsToDynamicVariables(
            List<string> columns,
            IDataReader reader,
            IDictionary<string, DynamicParameter> dynamicParameters)
        {
            // Keys are upper-cased, so two columns whose names differ only by case make
            // ToDictionary throw. Name keeps the column's original spelling.
            var dynamicVariables = columns.ToDictionary(
                column => column.ToUpperInvariant(),
                column => new DynamicVariable()
                {
                    Name = column,
                    Value = reader[column],
                    ValueType = DynamicVariable.DefaultType(reader[column]),
                    Range = DynamicVariableValueRange.FunctionLocal_Readonly_NotReturned,
                });

            // The order matters. String values are resolved first, so the boolean and date
            // conversions then work on the final values.
            FillDynamicVariablesValues(dynamicVariables, dynamicParameters, reader, columns);
            SetDynamicVariablesValues(dynamicVariables);

            return dynamicVariables;
        }

        private void SetDynamicVariablesValues(IDictionary<string, DynamicVariable> dynamicVariables)
        {
            foreach (string key in dynamicVariables.Keys)
            {
                DynamicVariable value = dynamicVariables[key];

                // A value like "true" converts directly. A value like "1" fails here and falls
                // through to the integer path, giving true. Anything else gives false.
                try { value.BooleanValue = Convert.ToBoolean(value.Value); }
                catch
                {
                    try { value.BooleanValue = Convert.ToBoolean(Convert.ToInt32(value.Value)); }
                    catch { value.BooleanValue = false; }
                }

                try
                {
                    String strValue = Convert.ToString(value.Value);
                    // Text with a dash is parsed as a date, and a failed parse leaves
                    // DateTimeValue as it was. Other values are treated as integers by
                    // ToDateTimeFromClarion, and results before 1900 become DateTime.MinValue.
                    if (strValue.Contains("-"))
                    {
                        DateTime dtValue = DateTime.MinValue;
                        dtValue = DynamicLanguageHelper.Str2DateTime(strValue) ?? dtValue;

                        if (dtValue != DateTime.MinValue)
                            value.DateTimeValue = dtValue;
                    }
                    else
                    {
                        value.DateTimeValue = DynamicLanguageHelper.ToDateTimeFromClarion(Convert.ToInt32(value.Value));
                        if (value.DateTimeValue.Year < 1900)
                            value.DateTimeValue = DateTime.MinValue;
                    }
                }
                catch { value.DateTimeValue = DateTime.MinValue; }
            }
        }

        private void MergeDynamicVariableDictionaries(IDictionary<string, DynamicVariable> printoutParametersDynamicVariables, IDictionary<string, DynamicVariable> cascadeDynamicVariables, IDictionary<string, DynamicVariable> dynamicVariablesFromDataQueryColumns)
        {
            // Cascade variables only fill gaps and are cloned. A variable the child's own
            // definition already has always wins over them.
            foreach (var dynamicVariablePair in cascadeDynamicVariables)
            {
                if (!printoutParametersDynamicVariables.ContainsKey(dynamicVariablePair.Key))
                {
                    printoutParametersDynamicVariables[dynamicVariablePair.Key] = (DynamicVariable)dynamicVariablePair.Value.Clone();
                }
            }

            // Row variables always win. They replace a key matching case-insensitively and keep
            // that key's spelling, and they are assigned as they are, without the cloning used for
            // cascade variables. If two existing keys match, SingleOrDefault throws.
            foreach (var dynamicVariablePair in dynamicVariablesFromDataQueryColumns)
            {
                var keyFoundForDynamicVariablePair = printoutParametersDynamicVariables
                    .Keys
                    .SingleOrDefault(key => string.Equals(key, dynamicVariablePair.Key, StringComparison.InvariantCultureIgnoreCase));

                printoutParametersDynamicVariables[keyFoundForDynamicVariablePair ?? dynamicVariablePair.Key] = dynamicVariablePair.Value;
            }
        }

        private string GetEvaluatedPrintConditionName(int index)
        {
            // For example, index 2 gives "__ConditionResult_2".
            return string.Format("{0}{1}", PrintConditionColumnBase, index);
        }

        private Dictionary<string, object> TransformDynamicVariablesToSqlParameters(IDictionary<string, DynamicVariable> dynamicVariables)
        {
            // Parameter names come from OrgName with "@" added. Two variables with the same
            // OrgName make ToDictionary throw.
            return dynamicVariables.ToDictionary(x => "@" + x.Value.OrgName, x => GetConcreteValueFromDynamicVariable(x.Value));
        }

        private object GetConcreteValueFromDynamicVariable(DynamicVariable dynamicVariable)
        {
            switch (dynamicVariable.ValueType)
            {
                case DynamicVariableValueType.Boolean:
                    return dynamicVariable.BooleanValue;
                case DynamicVariableValueType.DateTime:
                    // SQL Server datetime cannot hold dates before 1753-01-01, so earlier values
                    // such as DateTime.MinValue are raised to that date.
                    return dynamicVariable.DateTimeValue < SqlDateTime.MinValue.Value
                        ? SqlDateTime.MinValue.Value
                        : dynamicVariable.DateTimeValue;
                case DynamicVariableValueType.String:
                    return dynamicVariable.Value?.ToString() ?? string.Empty;
                case DynamicVariableValueType.Integer:
                    // Null or empty text becomes 0 so that numeric parameters are never null. The
                    // Decimal case below does the same.
                    return DynamicValueIsEmpty(dynamicVariable.Value) ? 0 : Convert.ToInt32(dynamicVariable.Value);
                case DynamicVariableValueType.Decimal:
                    return DynamicValueIsEmpty(dynamicVariable.Value) ? 0m : Convert.ToDecimal(dynamicVariable.Value);
                case DynamicVariableValueType.Unknown:
                case DynamicVariableValueType.Indeterminate:
                default:
                    return dynamicVariable.Value;
            }
        }

        private bool DynamicValueIsEmpty(object value)
        {
            return (value is string stringValue && string.IsNullOrEmpty(stringValue)) || value == null;
        }

        private string FillDataQuery(string dataQuery, IDictionary<string, DynamicParameter> dynamicParameters)
        {
            return ApplyDynamicParameters(dataQuery, dynamicParameters);
        }

        private string FillFilterField(string filter, IDictionary<string, DynamicParameter> dynamicParameters, IDataReader reader, ICollection<string> columns)
        {
            filter = ApplyDynamicParameters(filter, dynamicParameters);

            foreach (string column in columns)
            {
                // This is plain text replacement with apostrophes doubled, and it is done in column
                // order, so a column whose name is a prefix of another can replace part of the
                // longer placeholder, for example @ID inside @IDX.
                if (filter.Contains("@" + column))
                {
                    // Each placeholder is replaced with the row value's text, with apostrophes
                    // doubled so the value can sit inside a quoted SQL literal.
                    filter = filter.Replace("@" + column, reader[column].ToString().Replace("'", "''"));
                }
            }

            return filter;
        }

        private object FillDynamicVariableValue(object dynamicVariableValue, IDictionary<string, DynamicParameter> dynamicParameters, IDataReader reader, ICollection<string> columns)
        {
            // Only string values can refer to a column, so everything else is returned as it is.
            if (!(dynamicVariableValue is string stringValue))
            {
                return dynamicVariableValue;
            }

            stringValue = ApplyDynamicParameters(stringValue, dynamicParameters);

            // When the value is not a column reference, the original value is returned, not the
            // substituted text computed above.
            if (!ValueIsDataQueryColumn(stringValue, columns))
            {
                return dynamicVariableValue;
            }

            // For example, "@ID" with a column ID returns the raw reader value, keeping its type
            // rather than its text.
            return reader[ValueToDataQueryColumnName(stringValue)];
        }

        private void FillDynamicVariablesValues(IDictionary<string, DynamicVariable> dynamicVariables, IDictionary<string, DynamicParameter> dynamicParameters, IDataReader reader, ICollection<string> columns)
        {
            foreach (string key in dynamicVariables.Keys)
            {
                var value = dynamicVariables[key];
                value.Value = FillDynamicVariableValue(value.Value, dynamicParameters, reader, columns);
            }
        }

        private string ApplyDynamicParameters(string value, IDictionary<string, DynamicParameter> dynamicParameters)
        {
            // A new expression manager is created for each call.
            value = _dynamicLanguageFactory
                .CreateDynamicExpressionManager()
                .Compute(value, dynamicParameters, new List<int>());
            return value;
        }

        private bool ValueIsDataQueryColumn(string value, ICollection<string> columns)
        {
            // The match needs a leading "@" and an exact, case-sensitive column name from the
            // list.
            return value.StartsWith("@") && columns.Contains(ValueToDataQueryColumnName(value));
        }

        private string ValueToDataQueryColumnName(string value)
        {
            // This drops only the first character, which ValueIsDataQueryColumn has already
            // checked is "@".
            return value.Substring(1);
        }

        protected override void Dispose(bool disposing)
        {
            // Children are disposed before the base class, whether or not they were ever built.
            _subPrintouts?.ForEach(subPrintout => subPrintout.Dispose());
            base.Dispose(disposing);
        }
    }
}
