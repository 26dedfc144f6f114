/*
 * Serves as the abstract base for RTF printouts built from a SQL query and typed parameters
 * supplied by a lazily created ISPrintDataProvider. GetDynamicParametersFromDefinition turns
 * provider parameters into dynamic-language parameter definitions.
 * MapDynamicParametersToDocumentParameters converts the resolved values back into
 * SPrintDocumentParameter objects. GetPrintoutQuery merges the application filter and sorting into
 * the provider's query through SPrintFilterParser. Provider tasks are read through Result, so
 * callers block until the provider finishes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Enums;
using Optima.Printing.Printouts;
using Optima.Printing.sPrint.Base.Document;
using Optima.Printing.sPrint.Base.Parameters;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.Services;
using System.Globalization;

namespace Optima.Printing.sPrint.Base;

public abstract class SPrintPrintout : PrintoutBase<SPrintPrintoutParameters>
{
    /// <summary>
    /// This names the Int64 parameter whose value is replaced by the copy number when one is given,
    /// and it is compared case-insensitively with the upper-cased parameter name.
    /// </summary>
    private const string CopyNumberDynamicVariableName = "CALREBEX_NrKopii";

    private readonly IDynamicLanguageFactory _dynamicLanguageFactory;

    private ISPrintDataProvider _sPrintDataProvider;

    protected abstract ISPrintDataProvider CreateDataProvider();

    protected PrintoutData PrintoutData { get; private set; }
    protected ILogger<SPrintPrintout> Logger { get; private set; }

    protected ISPrintDataProvider SPrintDataProvider
    {
        get
        {
            // The provider is created on first access and then reused, so CreateDataProvider runs
            // once unless it returns null, in which case it is called again on the next access.
            _sPrintDataProvider ??= CreateDataProvider();

            return _sPrintDataProvider;
        }
    }

    public override IReadOnlyCollection<PrintoutFileFormat> PossibleOutputFileTypes { get; } =
    [
        PrintoutFileFormat.Rtf
    ];

    /// <summary>
    /// printoutData goes to the base class and is also kept in PrintoutData, whose ignore flags
    /// GetPrintoutQuery reads.
    /// </summary>
    protected SPrintPrintout(SPrintPrintoutParameters parameters, PrintoutData printoutData, IDynamicLanguageFactory dynamicLanguageFactory, ILogger<SPrintPrintout> logger)
        : base(parameters, printoutData, dynamicLanguageFactory, logger)
    {
        _dynamicLanguageFactory = dynamicLanguageFactory;
        Logger = logger;

        PrintoutData = printoutData;
    }

    protected override IDictionary<string, DynamicParameter> GetDynamicParametersFromDefinition()
    {
        return GetDynamicParametersFromDefinition(SPrintDataProvider);
    }

    #region Query filtering methods

    protected string GetPrintoutQuery()
    {
        string printoutQuery = SPrintDataProvider.GetSqlQuery().Result;
        string printoutQueryCursor = printoutQuery?.TrimStart();

        // Text that is null, blank or does not begin with SELECT after leading whitespace is
        // returned unchanged, with no filter or sort applied.
        if (string.IsNullOrEmpty(printoutQueryCursor)
            || !printoutQueryCursor.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
        {
            return printoutQuery;
        }

        // The application filter is put in parentheses so its OR terms cannot bind to the
        // definition's condition. With no filter, or when the filter is ignored, "(1=1)" keeps the
        // WHERE valid.
        var newFilter = !PrintoutData.IgnoreApplicationFilter && !string.IsNullOrEmpty(Filter)
            ? "(" + Filter + ")"
            : "(1=1)"; // empty filter

        // For "... WHERE x=1 ORDER BY a" with filter "a>1" the condition becomes "(a>1) AND
        // (x=1)", unless OverwriteDefinitionFilter drops the definition's part.
        var printoutQueryFilter = SPrintFilterParser.GetFilter(printoutQuery, out _, out var filterOd, out var filterDo);
        if (!OverwriteDefinitionFilter && !string.IsNullOrEmpty(printoutQueryFilter))
        {
            newFilter = newFilter + " AND (" + printoutQueryFilter + ")";
        }

        printoutQuery = SPrintFilterParser.SubstituteWhereClause(printoutQuery, newFilter, filterOd, filterDo);

        // The sort position is searched in the text after the WHERE substitution, since the
        // earlier indices no longer match it.
        SPrintFilterParser.GetSortOrder(printoutQuery, out var sortOd, out var sortDo);
        if (!PrintoutData.IgnoreApplicationSorting && !string.IsNullOrEmpty(Sorting))
        {
            // With Sorting "b DESC", the text from the top-level ORDER BY to the end becomes
            // "ORDER BY b DESC", or that clause is appended if there was none.
            printoutQuery = SPrintFilterParser.SubstituteOrderByClause(printoutQuery, Sorting, sortOd, sortDo);
        }

        return printoutQuery;
    }

    #endregion

    #region Static helper methods

    /// <summary>
    /// Builds one definition string per provider parameter of type String, Int64, Double, Boolean
    /// or DateTime and lets the factory parse it, skipping other types; the result is keyed by the
    /// factory's Name, and Dictionary.Add throws on a duplicate name.
    /// </summary>
    protected IDictionary<string, DynamicParameter> GetDynamicParametersFromDefinition(ISPrintDataProvider sPrintDataProvider)
    {
        var dynamicParameters = new Dictionary<string, DynamicParameter>();

        
        var parameters = sPrintDataProvider.GetParameters().Result;
        foreach (var parameter in parameters)        
        {
            // Each definition holds a type code, the original name, a label ending in a colon and
            // a default value; an Int64 "Count" with value 5 becomes "@PAR ?@n-9|Count|Count:5@?
            // PAR@".
            string dynamicParameter = "@PAR ?@";
            string parameterName = parameter.ParameterName;
            var parameterType = parameter.ParameterType;

            string changedName = parameterName;
            string parameterValueAsString = parameter.ValueToString();
            
            // A trailing colon is dropped from the label so the appended colon is not doubled, and
            // "Count:" gives the label "Count:" rather than "Count::".
            if (changedName.Length >= 1
                && changedName.Substring(changedName.Length - 1, 1) == ":")
            {
                changedName = changedName.Substring(0, changedName.Length - 1);
            }

            switch (parameterType)
            {
                case SPrintDocumentParameterType.String:
                    dynamicParameter += "S255" + "|" + parameterName + "|" + changedName + ":";

                    // A null string default becomes ''.
                    var stringValue = parameterValueAsString ?? string.Empty;                        

                    dynamicParameter += "'" + stringValue + "'";
                    break;
                case SPrintDocumentParameterType.Int64:
                    dynamicParameter += "n-9" + "|" + parameterName + "|" + changedName + ":";
                    
                    var intValue = parameterValueAsString ?? "0";
                    dynamicParameter += intValue;

                    break;
                case SPrintDocumentParameterType.Double:
                    dynamicParameter += "n-14.4" + "|" + parameterName + "|" + changedName + ":";

                    // The default goes through en-US parsing and formatting, so it uses a dot as
                    // decimal separator, and with no value it stays "0.0000".
                    var doubleValue = "0.0000";
                    if (parameterValueAsString != null)
                    {
                        var cultureInfoUs = new CultureInfo("en-US");
                        doubleValue = Convert.ToString(Convert.ToDouble(parameterValueAsString, cultureInfoUs),
                            cultureInfoUs);
                    }

                    dynamicParameter += doubleValue;
                    break;
                case SPrintDocumentParameterType.Boolean:
                    dynamicParameter += "X" + "|" + parameterName + "|" + changedName + ":";

                    var boolValue = "0";
                    if (parameterValueAsString != null)
                    {
                        // The text "True" or "False" from ValueToString is rewritten as 1 or 0,
                        // and null gives 0.
                        boolValue = Convert.ToBoolean(parameterValueAsString) ? "1" : "0";
                    }
                    dynamicParameter += boolValue;

                    break;
                case SPrintDocumentParameterType.DateTime:
                    dynamicParameter += "D17" + "|" + parameterName + "|" + changedName + ":";

                    var dateTimeValue = "{Today()}";
                    // A null, empty or DateTime.MinValue default produces "{Today()}", and any
                    // other date becomes a Date call with month, day and year in that order.
                    var value = string.IsNullOrEmpty(parameterValueAsString)
                        ? DateTime.MinValue
                        : Convert.ToDateTime(parameterValueAsString);
                    if (value != DateTime.MinValue)
                    {
                        dateTimeValue = "{Date(" + value.Month + ", " + value.Day + ", " + value.Year + ")}";
                    }

                    dynamicParameter += dateTimeValue;

                    break;
                default:
                    // continue skips the closing marker and the Add, so Guid, TimeSpan and array
                    // parameters never reach the dictionary.
                    continue;
            }

            dynamicParameter += "@? PAR@";
            var languageDynamicParameter = _dynamicLanguageFactory.CreateDynamicParameter(dynamicParameter);
            dynamicParameters.Add(languageDynamicParameter.Name, languageDynamicParameter);
        }               

        return dynamicParameters;
    }

    /// <summary>
    /// Converts the resolved dynamic parameters back into document parameters in the provider's
    /// order, looking each up by its upper-cased name but keeping the original name. A missing
    /// entry, an unhandled type or a rejected date produces no element.
    /// </summary>
    protected ICollection<SPrintDocumentParameter> MapDynamicParametersToDocumentParameters(IDictionary<string, DynamicParameter> dynamicParameters, int? copyNumber)
    {
        var documentParameters = new List<SPrintDocumentParameter>();

        var parameters = SPrintDataProvider.GetParameters().Result;

        foreach (var parameter in parameters)        
        {
            var parameterName = parameter.ParameterName;
            var parameterNameUpper = parameterName.ToUpper();

            var parameterType = parameter.ParameterType;

            switch (parameterType)
            {
                case SPrintDocumentParameterType.String:
                    if (dynamicParameters.TryGetValue(parameterNameUpper, out var value))
                    {
                        if (value.ValueType == DynamicParameterValueType.ValidValue)
                        {
                            documentParameters.Add(SPrintDocumentParameter.FromString(parameterName, Convert.ToString(value.ComplexValueCode)));
                        }
                        else
                        {
                            documentParameters.Add(SPrintDocumentParameter.FromString(parameterName, Convert.ToString(value.Value)));
                        }
                    }
                    break;
                case SPrintDocumentParameterType.Int64:
                    // A given copy number overrides this parameter even if the dictionary has no
                    // entry for it.
                    if (copyNumber.HasValue
                        && string.Equals(parameterNameUpper, CopyNumberDynamicVariableName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        documentParameters.Add(SPrintDocumentParameter.FromInt(parameterName, copyNumber.Value));
                    }
                    else if (dynamicParameters.TryGetValue(parameterNameUpper, out value))
                    {
                        if (value.ValueType == DynamicParameterValueType.ValidValue)
                        {
                            documentParameters.Add(SPrintDocumentParameter.FromInt(parameterName, value.ComplexValueID));
                        }
                        else
                        {
                            documentParameters.Add(SPrintDocumentParameter.FromInt(parameterName, Convert.ToInt32(value.Value)));
                        }
                    }
                    break;
                case SPrintDocumentParameterType.Double:
                    // The double depends on the value's kind. Number text is parsed with en-US
                    // rules, and empty text gives 0. Boolean gives 1 or 0, ValidValue uses
                    // ComplexValueID, and other kinds are converted from Value. An
                    // InvalidCastException leaves 0.0, while other exceptions from the conversion
                    // are not caught.
                    if (dynamicParameters.TryGetValue(parameterNameUpper, out value))
                    {
                        var cultureInfoUs = new CultureInfo("en-US");
                        var doubleValue = 0.0;

                        if (value.ValueType == DynamicParameterValueType.Number)
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(Convert.ToString(value.Value)))
                                {
                                    doubleValue = 0;
                                }
                                else
                                {
                                    doubleValue = Convert.ToDouble(value.Value, cultureInfoUs);
                                }
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }
                        else if (value.ValueType == DynamicParameterValueType.Boolean)
                        {
                            try
                            {
                                doubleValue = (value.BooleanValue) ? 1 : 0;
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }
                        else if (value.ValueType == DynamicParameterValueType.ValidValue)
                        {
                            try
                            {
                                doubleValue = Convert.ToDouble(value.ComplexValueID);
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                doubleValue = Convert.ToDouble(value.Value, cultureInfoUs);
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }

                        documentParameters.Add(SPrintDocumentParameter.FromDouble(parameterName, doubleValue));
                    }
                    break;
                case SPrintDocumentParameterType.Boolean:
                    if (dynamicParameters.TryGetValue(parameterNameUpper, out value))
                    {
                        // BooleanValue is read whatever the value's kind.
                        documentParameters.Add(SPrintDocumentParameter.FromBool(parameterName, value.BooleanValue));
                    }
                    break;
                case SPrintDocumentParameterType.DateTime:
                    if (dynamicParameters.TryGetValue(parameterNameUpper, out value))
                    {
                        if (value.ValueType == DynamicParameterValueType.DateTime)
                        {
                            // Only DateTime-kind values with a year of 1800 or later are passed,
                            // so DateTime.MinValue leaves the parameter out.
                            if (value.DateTimeValue.Year >= 1800)
                            {
                                documentParameters.Add(SPrintDocumentParameter.FromDateTime(parameterName, value.DateTimeValue));
                            }
                        }
                    }
                    break;
                default:
                    continue;
            }
        }

        return documentParameters;
    }

    #endregion

    /// <summary>
    /// Adds nothing to the base class's disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }
}
