/*
 * Parses one dynamic-parameter definition of the macro language into a typed value, a control type
 * and display options, and rebuilds the definition text with MakeSource. Assigning Source runs
 * ParseSource. ParseSource clears the parsed state and cuts the text into format, name, prompt,
 * value and trailing control options. It then calls ParseFormat, ParseValue and
 * ParseControlOptions in that order, and each step reads fields that the one before it set.
 * Expressions are computed through objects from the injected factory. Dropdown items, lookups,
 * registry or filter-area storage and the notification invoker come from the injected handler.
 * Parsing mostly writes backing fields directly, so most parsed changes raise no PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DateHelpers;
using Optima.Utils.DynamicLanguage.DynamicExpressions;
using Optima.Utils.DynamicLanguage.Services;

namespace Optima.Utils.DynamicLanguage.DynamicParameters
{
    /// <summary>
    /// The injected handler and factory are used by every value parse, by ParseFormat's dropdown
    /// case, by the registry methods, by Clone and whenever PropertyChanged has subscribers. Both
    /// must therefore be usable before a Source is assigned.
    /// </summary>
    [Serializable]
    public class DynamicParameter : ICloneable, INotifyPropertyChanged     // Represents dynamic parameter definition
    {
        #region Private Fields

        /// <summary>
        /// Raw definition text as last assigned. Serialization skips it, while the parsed fields
        /// below are serialized.
        /// </summary>
        [NonSerialized]
        private string m_Source = string.Empty;
        /// <summary>
        /// The slice of m_Source from the opening '?@' through the '?' of the closing '@?', set by
        /// ParseSource. The format, name, prompt and value are all cut from this string.
        /// </summary>
        private string m_Definition = string.Empty;
        /// <summary>
        /// ParseValue passes this map, together with m_CheckedIDs, to every expression manager
        /// Compute call, so it must be set before Source when values use dynamic variables.
        /// </summary>
        private IDictionary<string, DynamicVariables.DynamicVariable>? m_DynamicVariables;
        private IList<int>? m_CheckedIDs;
        private string m_ControlOptions = string.Empty;
        private string m_Name = string.Empty;
        /// <summary>
        /// Name as written in the source, kept next to the upper-cased m_Name. Registry reads and
        /// writes and MakeSource use this spelling.
        /// </summary>
        private string m_OrgName = string.Empty;
        private string m_Prompt = string.Empty;
        private DynamicParameterValueType m_ValueType;
        /// <summary>
        /// After parsing, this holds strings for text, numbers and Booleans (e.g. '12.5'), the raw
        /// text for date types, and the Id or Code for complex values. After a registry read it
        /// holds whatever object the handler returned.
        /// </summary>
        private object? m_Value;
        private DateTime m_DateTimeValue = DateTime.MinValue;
        private bool m_BooleanValue;
        /// <summary>
        /// Id/Code pair for Complex values. It starts as Id 0 with a null Code and is recreated on
        /// every ClearData.
        /// </summary>
        private ComplexValue m_ComplexValue = new ComplexValue(0, null);
        /// <summary>
        /// Braced value text taken from the definition, such as '{...}'. When it is non-empty,
        /// MakeSource writes it instead of the current value.
        /// </summary>
        private string? m_ValueExpression;
        private bool m_ValueExpressionContainsParametersCalls;
        private bool m_ValueSetByInheritance;
        private string? m_EvaluateOrder = string.Empty;
        /// <summary>
        /// Set when the value text starts with 'REG='. It gates all four registry read and save
        /// methods. m_ValueReadFromRegistrySet records that a read actually returned a value.
        /// </summary>
        private bool m_ValueReadFromRegistry;
        private bool m_ValueReadFromRegistrySet;
        private string? m_ValidationExpression;
        private bool m_ValidationResult = true;
        private string? m_ValidationErrorMessage;
        private bool m_CanBeNegative;
        private int m_Size;
        private int m_DecimalPrecision;
        /// <summary>
        /// Built by ParseFormat's lookup case from the whole format string. MakeSource writes
        /// lookups back from it, and ParseValue hands it to the handler's LookupValue.
        /// </summary>
        private DynamicParameterLookupData? m_lookupData;
        private string m_Format = string.Empty;
        /// <summary>
        /// Holds the format string when it contains '{' outside quoted text. Such computed formats
        /// skip option lists, dropdown loading and lookup data.
        /// </summary>
        private string? m_FormatExpression;
        private string? m_PrintoutModifiers = string.Empty;
        private DynamicParameterControlType m_ControlType;
        private IDictionary<string, object>? m_Options;
        /// <summary>
        /// Assigned only by ParseFormat's dropdown case from the handler. ClearData leaves it
        /// untouched, so reparsing to another type keeps the earlier items.
        /// </summary>
        private IDictionary<object, string> m_DropItems;
        private string? m_SQLQuery;
        private DynamicParameterFileDirDialogMode m_FileDirDialogMode;
        private string m_FileDirFilters = string.Empty;
        private string m_FileDirDefaultFilter = string.Empty;
        private bool m_Hidden;
        private string? m_HideExpression;
        private bool m_Disabled;
        private string? m_DisableExpression;
        private bool m_UpperCase;
        private string? m_UpperCaseExpression;
        private decimal m_ValueRangeMin = decimal.MinValue;
        private decimal m_ValueRangeMax = decimal.MaxValue;
        private bool m_HasValueRange;
        private decimal m_ValueStep;
        private int m_Width = -1;
        private int m_PromptWidth = -1;
        private int m_Height = -1;
        private int m_Seq = -1;
        /// <summary>
        /// These start empty, but ParseControlOptions stores null in m_Msg and m_Tip when the
        /// option is absent, because SetOption's out value is null on failure.
        /// </summary>
        private string m_Msg = string.Empty;
        private string m_Tip = string.Empty;

        #endregion Private Fields

        #region Dependency Injection

        /// <summary>
        /// The handler serves dropdown items, lookup resolution, registry and filter storage, and
        /// the notification invoker. The factory builds the expression objects used in ParseValue
        /// and the new instance in Clone.
        /// </summary>
        private readonly IDynamicParameterHandler _dynamicParameterHandler;
        private readonly IDynamicLanguageFactory _dynamicLanguageFactory;

        internal DynamicParameter(IDynamicParameterHandler dynamicParameterHandler, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            _dynamicParameterHandler = dynamicParameterHandler;
            _dynamicLanguageFactory = dynamicLanguageFactory;
        }

        /// <summary>
        /// Assigning Source parses immediately, so a malformed definition throws ArgumentException
        /// from this constructor.
        /// </summary>
        internal DynamicParameter(string source, IDynamicParameterHandler dynamicParameterHandler, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            _dynamicParameterHandler = dynamicParameterHandler;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            Source = source;
        }

        /// <summary>
        /// DynamicVariables and CheckedIDs are assigned before Source because ParseValue hands both
        /// to Compute during that parse; in the other order the value would be computed without
        /// them.
        /// </summary>
        internal DynamicParameter(string source, IDictionary<string, DynamicVariables.DynamicVariable> dynamicVariables,
            IList<int> checkedIDs, IDynamicParameterHandler dynamicParameterHandler, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            _dynamicParameterHandler = dynamicParameterHandler;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            DynamicVariables = dynamicVariables;
            CheckedIDs = checkedIDs;
            Source = source;
        }

        /// <summary>
        /// Builds a parameter from a name and value without parsing anything. Name is upper-cased
        /// while OrgName keeps the given spelling, and the type, format and options stay at their
        /// field defaults.
        /// </summary>
        internal DynamicParameter(string name, object? value, IDynamicParameterHandler dynamicParameterHandler, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            _dynamicParameterHandler = dynamicParameterHandler;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            m_Name = name.ToUpper();
            m_OrgName = name;
            m_Value = value;
        }

        #endregion Dependency Injection

        #region Public Properties

        /// <summary>
        /// Read from the handler on every call, so OnPropertyChanged always uses the handler's
        /// current invoker, or raises directly when it is null.
        /// </summary>
        public Action<Action>? PropertyChangedInvoker
        {
            get { return _dynamicParameterHandler.PropertyChangedInvoker; }
        }

        // Parameter definition according to the macro syntax
        public string Source
        {
            get => m_Source;

            // Reparses on every assignment. ParseSource starts with ClearData, so all parsed
            // fields and any edited values are replaced. An invalid string throws after the fields
            // have already been cleared.
            set
            {
                m_Source = value;
                ParseSource();
            }
        }

        // Dynamic variables to set values of specific parameters
        public IDictionary<string, DynamicVariables.DynamicVariable>? DynamicVariables
        {
            get => m_DynamicVariables;
            set => m_DynamicVariables = value;
        }

        // IDs of ToSQL attachments
        public IList<int>? CheckedIDs
        {
            get => m_CheckedIDs;
            set => m_CheckedIDs = value;
        }

        // Name of the parameter used in macro - parameter is always converted to uppercase
        public string Name
        {
            get => m_Name;
            // Upper-cases with the current culture, so Name always compares in upper case while
            // OrgName keeps the source spelling.
            set
            {
                m_Name = value.ToUpper();
                m_OrgName = value;
            }
        }

        // Original name of the parameter specified in macro
        public string OrgName
        {
            get => m_OrgName;
        }

        // Prompt in dialog box
        public string Prompt
        {
            get => m_Prompt;
            set
            {
                m_Prompt = value;
                OnPropertyChanged("Prompt");
            }
        }

        // 'Friendly' prompt, e.g. without '&' decorations
        public string DisplayPrompt
        {
            // Strips every '&', so '&Amount' shows as 'Amount'; a doubled '&&' disappears as well.
            get => Prompt.Replace("&", string.Empty);
        }

        // Type of the parameter value
        public DynamicParameterValueType ValueType
        {
            // Raises no notification, unlike most setters here. MakeSource reassigns it from
            // ControlType on every call.
            get => m_ValueType;
            set => m_ValueType = value;
        }

        // Parameter value of type other than Date/DateTime/Boolean
        public object? Value
        {
            get => m_Value;
            set
            {
                m_Value = value;
                OnPropertyChanged("Value");
            }
        }

        // Parameter value of type Date/Time/DateTime
        public DateTime DateTimeValue
        {
            get => m_DateTimeValue;
            set
            {
                m_DateTimeValue = value;
                OnPropertyChanged("DateTimeValue");
            }
        }

        // Parameter value of type Boolean
        public bool BooleanValue
        {
            get => m_BooleanValue;
            set
            {
                m_BooleanValue = value;
                OnPropertyChanged("BooleanValue");
            }
        }

        // Id of Id-Code object in Complex data type
        public int ComplexValueID
        {
            // Changes only the Id inside m_ComplexValue; the Code keeps its previous text. The
            // same holds in reverse for ComplexValueCode.
            get => m_ComplexValue.Id;
            set
            {
                m_ComplexValue.Id = value;
                OnPropertyChanged("ComplexValueID");
            }
        }

        // Code of Id-Code object in Complex data type
        public string ComplexValueCode
        {
            get => m_ComplexValue.Code;
            set
            {
                m_ComplexValue.Code = value;
                OnPropertyChanged("ComplexValueCode");
            }
        }

        // Evaluaded parameter value intended to be transferred to SQL procedure or saved in XML file, e.g. '2017-02-21 10:22:14.163' or '21.09' instead of '{DateTest}', '{Time(1)}', '17|Test value' etc.
        public string DisplayValue
        {
            // Formats the value by ValueType. Text is quoted ('abc' for abc) and integers are
            // written as stored. Date/DateTime use the shared short-date extension, and Boolean
            // uses the two resource strings. Complex gives the quoted code, a pipe, then the id,
            // e.g. 'Test'|17. Time and None match no case and give an empty string.
            get
            {
                var result = string.Empty;

                switch (ValueType)
                {
                    case DynamicParameterValueType.Text:
                        result = "'" + Convert.ToString(Value) + "'";
                        break;

                    case DynamicParameterValueType.IntegerNumber:
                        result = Convert.ToString(Value);
                        break;

                    case DynamicParameterValueType.DecimalNumber:
                        var ci = new System.Globalization.CultureInfo("en-US");
                        // Both the parse and the output use en-US, so the separator is always a
                        // dot regardless of the current culture. Decimal keeps the scale of the
                        // parsed text, so '12.50' stays '12.50'.
                        result = Convert.ToString(Convert.ToDecimal(Value, ci), ci);
                        break;

                    case DynamicParameterValueType.Date:
                    case DynamicParameterValueType.DateTime:
                        result = DateTimeExtensions.ToShortDateString(DateTimeValue);
                        break;

                    case DynamicParameterValueType.Boolean:
                        if (BooleanValue)
                        {
                            result = DynamicLanguageResources.Tak;
                        }
                        else
                        {
                            result = DynamicLanguageResources.Nie;
                        }
                        break;

                    case DynamicParameterValueType.Complex:
                        // The order is code first, then id, which is the reverse of the 'id|code'
                        // order MakeSource writes for the value.
                        result = @"'" + ComplexValueCode + @"'|" + Convert.ToString(ComplexValueID);
                        break;
                }

                return result;
            }
        }

        // Information used for lookup of the parameter value
        public DynamicParameterLookupData? LookupData
        {
            get => m_lookupData;
            set => m_lookupData = value;
        }

        // Expression of the value provided within definition of the tool-box library procedure or definition of the report definition used to initialize parameter value
        [Localizable(false)]
        public string? ValueExpression
        {
            get => m_ValueExpression;
            set => m_ValueExpression = value;
        }

        // Is false if ValueExpression is empty or contains only dynamic expression calls without any dynamic parameter calls
        public bool ValueExpressionContainsParametersCalls
        {
            get => m_ValueExpressionContainsParametersCalls;
            set => m_ValueExpressionContainsParametersCalls = value;
        }

        // Is true if ValueExpression is empty and value is not specified explicitely, e.g. don't has (...) following parameter name within '?@' '@?' brackets
        public bool ValueSetByInheritance
        {
            get => m_ValueSetByInheritance;
            set => m_ValueSetByInheritance = value;
        }

        // Order number in which the global libarary procedure is being evaluated 
        public string? EvaluateOrder
        {
            get => m_EvaluateOrder;
            set => m_EvaluateOrder = value;
        }

        // Is true if the value is being read from the registry/application global settings
        public bool ValueReadFromRegistry
        {
            get => m_ValueReadFromRegistry;
            set => m_ValueReadFromRegistry = value;
        }

        // Is true if the value has been read from the registry/application global settings
        public bool ValueReadFromRegistrySet
        {
            get => m_ValueReadFromRegistrySet;
        }

        // Expression for validation of the parameter value
        public string? ValidationExpression
        {
            get => m_ValidationExpression;
            set => m_ValidationExpression = value;
        }

        // Result of initial validation of the parameter value
        public bool ValidationResult
        {
            get => m_ValidationResult;

            set
            {
                m_ValidationResult = value;
                OnPropertyChanged("ValidationResult");
            }
        }

        // Validation error message of the parameter value
        public string? ValidationErrorMessage
        {
            get => m_ValidationErrorMessage;
            set
            {
                m_ValidationErrorMessage = value;
                OnPropertyChanged("ValidationErrorMessage");
            }
        }

        // Is true for numeric parameter values less than zero allowed
        public bool CanBeNegative
        {
            get => m_CanBeNegative;
            set
            {
                m_CanBeNegative = value;
                OnPropertyChanged("CanBeNegative");
            }
        }

        // Size of the parameter in characters or digits
        public int Size
        {
            get => m_Size;
            set
            {
                m_Size = value;
                OnPropertyChanged("Size");
            }
        }

        // Precision of the decimal part of the numeric parameter
        public int DecimalPrecision
        {
            get => m_DecimalPrecision;
            set
            {
                m_DecimalPrecision = value;
                OnPropertyChanged("DecimalPrecision");
            }
        }

        // SQL statement of the drop down box items
        public string? SQLQuery
        {
            get => m_SQLQuery;
            set => m_SQLQuery = value;
        }

        // Is true for file/directory definition parameters and indicates that the result is to be saved in file as a file-directory pair
        public DynamicParameterFileDirDialogMode FileDirDialogMode
        {
            get => m_FileDirDialogMode;

            set
            {
                m_FileDirDialogMode = value;
                OnPropertyChanged("FileDirDialogMode");
            }
        }

        // Defines file-directory filters set string for file-directory control type dialog box
        public string FileDirFilters
        {
            get => m_FileDirFilters;

            set
            {
                m_FileDirFilters = value;
                OnPropertyChanged("FileDirFilters");
            }
        }

        // Defines default file-directory filter number for file-directory control type dialog box
        public string FileDirDefaultFilter
        {
            get => m_FileDirDefaultFilter;

            set
            {
                m_FileDirDefaultFilter = value;
                OnPropertyChanged("FileDirDefaultFilter");
            }
        }

        // Parameter format, e.g. type-size, could appear as atribute @ARG@Data@* in E-mail body
        public string Format
        {
            get => m_Format;
            // Runs ParseFormat without ClearData, so fields the new format does not set keep their
            // values from the previous format. ParseSource itself writes m_Format directly and
            // then calls ParseFormat.
            set
            {
                m_Format = value;
                ParseFormat();
            }
        }

        // Expression defining format of the parameter control, evaluated once before drawing control on the screen
        public string? FormatExpression
        {
            get => m_FormatExpression;
            set => m_FormatExpression = value;
        }

        // Applicable only for print layouts parameters on the output report content
        public string? PrintoutModifiers
        {
            get => m_PrintoutModifiers;
            set => m_PrintoutModifiers = value;
        }

        // Type of the control in dialog box
        public DynamicParameterControlType ControlType
        {
            get => m_ControlType;
            set
            {
                m_ControlType = value;
                OnPropertyChanged("ControlType");
            }
        }

        // Options in drop-down "Option" type control box
        public IDictionary<string, object>? Options
        {
            get => m_Options;
            set => m_Options = value;
        }

        // Drop items in "DropDown" type control box
        public IDictionary<object, string> DropItems
        {
            get => m_DropItems;
        }

        // Is true if define parameter has @H( @HIDE( flags set
        public bool Hidden
        {
            get => m_Hidden;

            set
            {
                m_Hidden = value;
                OnPropertyChanged("Hidden");
            }
        }

        // Expression by which the visibility of the control is determined
        public string? HideExpression
        {
            get => m_HideExpression;
            set => m_HideExpression = value;
        }

        // Is true if define parameter does not have @H(H@HIDE( flags set
        public bool Visible
        {
            get => !m_Hidden;

            // Visible and Hidden share m_Hidden, but each setter raises only its own name, so a
            // binding to the other property gets no change event.
            set
            {
                m_Hidden = !value;
                OnPropertyChanged("Visible");
            }
        }

        // Is true if define parameter has @D( @DISABLE( flags set
        public bool Disabled
        {
            get => m_Disabled;

            set
            {
                m_Disabled = value;
                OnPropertyChanged("Disabled");
            }
        }

        // Expression by which the enabled/disabled state of the control is determined
        public string? DisableExpression
        {
            get => m_DisableExpression;
            set => m_DisableExpression = value;
        }

        // Is true if define parameter has @U( @UPPER( flags set
        public bool UpperCase
        {
            get => m_UpperCase;
            set
            {
                m_UpperCase = value;
                OnPropertyChanged("UpperCase");
            }
        }

        // Expression by which the upper-case convertion of text strings is determined
        public string? UpperCaseExpression
        {
            get => m_UpperCaseExpression;
            set => m_UpperCaseExpression = value;
        }

        // Defines VALUERANGE lower limit for value controls
        public decimal ValueRangeMin
        {
            get => m_ValueRangeMin;

            set
            {
                m_ValueRangeMin = value;
                OnPropertyChanged("ValueRangeMin");
            }
        }

        // Defines VALUERANGE higher limit for value controls
        public decimal ValueRangeMax
        {
            get => m_ValueRangeMax;

            set
            {
                m_ValueRangeMax = value;
                OnPropertyChanged("ValueRangeMax");
            }
        }

        // Is true if defined VALUERANGE has at least one value set
        public bool HasValueRange
        {
            get => m_HasValueRange;
            set => m_HasValueRange = value;
        }

        // Defines STEP for value controls
        public decimal ValueStep
        {
            get => m_ValueStep;

            set
            {
                m_ValueStep = value;
                OnPropertyChanged("ValueStep");
            }
        }

        // Defines requested width for the control
        public int Width
        {
            get => m_Width;

            set
            {
                m_Width = value;
                OnPropertyChanged("Width");
            }
        }

        // Defines requested width for the control prompt
        public int PromptWidth
        {
            get => m_PromptWidth;

            set
            {
                m_PromptWidth = value;
                OnPropertyChanged("PromptWidth");
            }
        }

        // Defines requested height for the control
        public int Height
        {
            get => m_Height;

            set
            {
                m_Height = value;
                OnPropertyChanged("Height");
            }
        }

        // Defines parameter sequence number in the control dialog box
        public int Seq
        {
            get => m_Seq;

            set
            {
                m_Seq = value;
                OnPropertyChanged("Seq");
            }
        }

        // Defines message displayed in the status bar for the control
        public string Msg
        {
            get => m_Msg;

            set
            {
                m_Msg = value;
                OnPropertyChanged("Msg");
            }
        }

        // Defines tip viewable for the control
        public string Tip
        {
            get => m_Tip;

            set
            {
                m_Tip = value;
                OnPropertyChanged("Tip");
            }
        }

        // Is true if define parameter hat H@HIDE( flags set
        public bool HasHIDEExpression
        {
            // Reading this re-parses @HIDE( or @H( from m_ControlOptions and overwrites
            // m_HideExpression with the braced result or null. It therefore replaces a
            // HideExpression assigned in code and the '1=1' set for hidden definitions.
            get => SetOption("@HIDE(", "@H(", true, out m_HideExpression);
        }

        // Is true if define parameter hat H@UPPER( flags set
        public bool HasUPPERExpression
        {
            // Like HasHIDEExpression, reading this overwrites m_UpperCaseExpression with whatever
            // @UPPER( or @U( currently holds in the control options, or null.
            get => SetOption("@UPPER(", "@U(", true, out m_UpperCaseExpression);
        }

        // Is true if define parameter hat H@DISABLE( flags set
        public bool HasDISABLEExpression
        {
            // Reading this overwrites m_DisableExpression from @DISABLE( or @D( in the control
            // options, or sets it to null when neither is present.
            get => SetOption("@DISABLE(", "@D(", true, out m_DisableExpression);
        }

        // Is true if define parameter hat H@STEP( flags set
        public bool HasSTEPExpression
        {
            // Reports presence only. The step text is discarded and ValueStep does not change.
            get
            {
                string tmp;

                return SetOption("@STEP(", "@S(", false, out tmp);
            }
        }

        #endregion Public Properties

        #region Public Methods

        // Returns DynamicParameter control string
        [Localizable(false)]
        public string MakeSource()
        {
            // Rebuilds a definition in the shape ParseSource reads: '@PAR ?@', then format, '|',
            // OrgName, '|', Prompt, ':', optional 'REG=', the value, '@?', the options and '
            // PAR@'. For example, a spin named Amount of size 5 with 2 decimals, negatives
            // allowed, value 12.5 and no options gives '@PAR ?@N-5.2|Amount|Amount:12.5@? PAR@'.
            // As a side effect it sets ValueType from ControlType.
            var source = "@PAR ?@";

            switch (ControlType)
            {
                // EOL and Label return early, so no name, prompt, value or options are written for
                // them.
                case DynamicParameterControlType.EOL:
                    source += "EOL PAR@";
                    return source;

                case DynamicParameterControlType.Label:
                    // The label text goes into ABC(...) unquoted. ParseSource reads it back up to
                    // the first ')' outside quoted text.
                    source += "ABC(" + Convert.ToString(Value) + ")@? PAR@";
                    return source;

                case DynamicParameterControlType.TextBox:
                    ValueType = DynamicParameterValueType.Text;
                    source += "S" + Size.ToString();
                    break;

                case DynamicParameterControlType.TextBoxM:
                    ValueType = DynamicParameterValueType.Text;
                    source += "M" + Size.ToString();
                    break;

                case DynamicParameterControlType.Spin:
                    // A precision above zero selects DecimalNumber and appends '.precision'. A '-'
                    // after N marks CanBeNegative, matching ParseFormat's N case: 'N-5.2' reads
                    // back as size 5, precision 2, negatives allowed.
                    if (DecimalPrecision > 0)
                    {
                        ValueType = DynamicParameterValueType.DecimalNumber;
                    }
                    else
                    {
                        ValueType = DynamicParameterValueType.IntegerNumber;
                    }

                    source += "N" + (CanBeNegative ? @"-" : @"") + Size.ToString();

                    if (ValueType == DynamicParameterValueType.DecimalNumber)
                    {
                        source += "." + DecimalPrecision.ToString();
                    }
                    break;

                case DynamicParameterControlType.Date:
                    ValueType = DynamicParameterValueType.Date;
                    // Date is always written as D17 and Time as T4. ParseFormat reads no digits
                    // for D or T, so these digits carry no size back.
                    source += "D17";
                    break;

                case DynamicParameterControlType.Time:
                    ValueType = DynamicParameterValueType.Time;
                    source += "T4";
                    break;

                case DynamicParameterControlType.DateTime:
                    ValueType = DynamicParameterValueType.DateTime;
                    source += "DT";
                    break;

                case DynamicParameterControlType.CheckBox:
                    ValueType = DynamicParameterValueType.Boolean;
                    source += "X";
                    break;

                case DynamicParameterControlType.Option:
                    ValueType = DynamicParameterValueType.IntegerNumber;
                    source += "O(";

                    // Pairs are written key:value joined by '|'. Keys 1 and 2 with values First
                    // and Second give 'O(1:First|2:Second)', and a null or empty Options gives
                    // 'O()'.
                    var cnti = 0;

                    if (Options != null)
                    {
                        foreach (var kvp in Options)
                        {
                            if (cnti >= 1)
                            {
                                source += "|";
                            }

                            cnti++;
                            source += kvp.Key + ":" + Convert.ToString(kvp.Value);
                        }
                    }

                    source += ")";
                    break;

                case DynamicParameterControlType.DropDown:
                    ValueType = DynamicParameterValueType.Complex;
                    // The query is written verbatim. ParseFormat recovers it as the text between
                    // the first '(' and the last ')'.
                    source += "R(" + SQLQuery + ")";
                    break;

                case DynamicParameterControlType.LookupText:
                case DynamicParameterControlType.LookupNum:
                    ValueType = DynamicParameterValueType.Complex;

                    // '.DLL' is appended to ProcDll unless the procedure is GENERICLOOKUP or the
                    // library is *COM*. With all three parameters empty the lookup ends in '())';
                    // otherwise the three are joined by ', ' inside the inner parentheses. A null
                    // m_lookupData writes no format text here.
                    if (m_lookupData != null)
                    {
                        var suffix = string.Empty;

                        if (m_lookupData.ProcName != "GENERICLOOKUP" && m_lookupData.ProcDll != "*COM*")
                        {
                            suffix = ".DLL";
                        }

                        source += "L" + (ControlType == DynamicParameterControlType.LookupNum ? "N" : "S") + Size.ToString() + "(" +
                            m_lookupData.ProcDll + suffix + "|" + m_lookupData.ProcName;

                        if (string.IsNullOrEmpty(m_lookupData.Parameter1) && string.IsNullOrEmpty(m_lookupData.Parameter2) &&
                            string.IsNullOrEmpty(m_lookupData.Parameter3)
                            )
                        {
                            source += "())";
                        }
                        else
                        {
                            source += "(" + m_lookupData.Parameter1 + ", " + m_lookupData.Parameter2 + ", " +
                            m_lookupData.Parameter3 + "))";
                        }
                    }

                    break;
            }

            // Control types without a case above, such as the file and directory dialogs, reach
            // this point having added no format text after '?@'.
            source += "|" + OrgName + "|" + Prompt + ":";

            // The REG= prefix must sit directly after the colon, because that is where ParseSource
            // looks for it before stripping it and setting ValueReadFromRegistry.
            if (ValueReadFromRegistry)
            {
                source += "REG=";
            }

            // A stored value expression takes precedence, so edits to Value or the typed fields
            // are not written while ValueExpression is non-empty.
            if (!string.IsNullOrEmpty(ValueExpression))
            {
                source += ValueExpression;
            }
            else
            {
                switch (ValueType)
                {
                    case DynamicParameterValueType.Text:
                        source += "'" + Convert.ToString(Value) + "'";
                        break;

                    case DynamicParameterValueType.IntegerNumber:
                        source += Convert.ToString(Value);
                        break;

                    case DynamicParameterValueType.DecimalNumber:
                        var ci = new System.Globalization.CultureInfo("en-US");
                        // Written with en-US so the decimal separator is always a dot, matching
                        // how ParseControlOptions and DisplayValue read numbers.
                        var valToWrite = Convert.ToString(Convert.ToDecimal(Value, ci), ci);
                        source += Convert.ToString(valToWrite);
                        break;

                    case DynamicParameterValueType.Date:
                        // Dates are written as {'yyyy-MM-dd'} with zero padding; Time below is
                        // written as {'HH:mm:ss.fff'}.
                        source += "{'" + DateTimeValue.Year.ToString("0000") + "-" + DateTimeValue.Month.ToString("00") +
                            "-" + DateTimeValue.Day.ToString("00") + "'}";
                        break;

                    case DynamicParameterValueType.Time:
                        source += "{'" + DateTimeValue.Hour.ToString("00") + ":" + DateTimeValue.Minute.ToString("00") +
                            ":" + DateTimeValue.Second.ToString("00") + "." + DateTimeValue.Millisecond.ToString("000") + "'}";
                        break;

                    case DynamicParameterValueType.DateTime:
                        // DateTime leaves year, month and day unpadded, so month 3 and day 5 give
                        // '-3-5'. The time part is padded as for Time.
                        source += "{'" + DateTimeValue.Year.ToString() + "-" + DateTimeValue.Month.ToString() +
                         "-" + DateTimeValue.Day.ToString() + " " + DateTimeValue.Hour.ToString("00") + ":" +
                         DateTimeValue.Minute.ToString("00") + ":" + DateTimeValue.Second.ToString("00") + "." +
                         DateTimeValue.Millisecond.ToString("000") + "'}";
                        break;

                    case DynamicParameterValueType.Boolean:
                        // Booleans are written as 1 or 0. ParseValue reads back anything other
                        // than null, empty or '0' as true.
                        source += BooleanValue ? "1" : "0";
                        break;

                    case DynamicParameterValueType.Complex:
                        // Complex values are written as id|code, e.g. 17|Test. ParseValue splits
                        // them at the first pipe outside quoted text.
                        source += ComplexValueID.ToString() + "|" + ComplexValueCode;
                        break;
                }
            }

            // Closes the definition. Everything after it is the control-options area that
            // ParseSource later searches with SetOption.
            source += "@?";

            // An expression takes precedence over the plain flag: the stored '{...}' text loses
            // its terminators and goes inside @H(...), while a bare flag gives '@H()'. The same
            // pattern follows for @D and @U.
            if (!string.IsNullOrEmpty(HideExpression))
            {
                source += " @H(" + DynamicLanguageHelper.RemoveSurroundingExpressionTerminators(HideExpression) + ")";
            }
            else if (Hidden)
            {
                source += " @H()";
            }

            if (!string.IsNullOrEmpty(DisableExpression))
            {
                source += " @D(" + DynamicLanguageHelper.RemoveSurroundingExpressionTerminators(DisableExpression) + ")";
            }
            else if (Disabled)
            {
                source += " @D()";
            }

            if (!string.IsNullOrEmpty(UpperCaseExpression))
            {
                source += " @U(" + DynamicLanguageHelper.RemoveSurroundingExpressionTerminators(UpperCaseExpression) + ")";
            }
            else if (UpperCase)
            {
                source += " @U()";
            }

            // The validation expression and message have no short forms, and the message is
            // written exactly as stored.
            if (!string.IsNullOrEmpty(ValidationExpression))
            {
                source += " @COND(" + DynamicLanguageHelper.RemoveSurroundingExpressionTerminators(ValidationExpression) + ")";
            }

            if (!string.IsNullOrEmpty(ValidationErrorMessage))
            {
                source += " @CONDMSG(" + m_ValidationErrorMessage + ")";
            }

            // Bounds are written only for numeric types with HasValueRange set. A bound still at
            // its sentinel is skipped, so a range with only a minimum of 0 gives just ' @RL(0)'.
            if ((ValueType == DynamicParameterValueType.IntegerNumber || ValueType == DynamicParameterValueType.DecimalNumber) && HasValueRange)
            {
                if (ValueRangeMin != decimal.MinValue)
                {
                    var ci = new System.Globalization.CultureInfo("en-US");
                    var valToWrite = Convert.ToString(Convert.ToDecimal(ValueRangeMin, ci), ci);
                    source += " @RL(" + valToWrite + ")";
                }

                if (ValueRangeMax != decimal.MaxValue)
                {
                    var ci = new System.Globalization.CultureInfo("en-US");
                    var valToWrite = Convert.ToString(Convert.ToDecimal(ValueRangeMax, ci), ci);
                    source += " @RH(" + valToWrite + ")";
                }
            }

            if ((ValueType == DynamicParameterValueType.IntegerNumber || ValueType == DynamicParameterValueType.DecimalNumber) &&
                ValueStep != 0 && ValueStep != 1)
            {
                var ci = new System.Globalization.CultureInfo("en-US");
                var valToWrite = Convert.ToString(Convert.ToDecimal(ValueStep, ci), ci);
                source += " @S(" + valToWrite + ")";
            }

            if (!string.IsNullOrEmpty(Msg))
            {
                source += " @MSG(" + Msg + ")";
            }

            // When Tip equals Msg, the shorthand '=MSG' is written. ParseControlOptions resolves
            // it back by copying Msg into Tip.
            if (!string.IsNullOrEmpty(Tip))
            {
                if (Tip == Msg)
                {
                    source += " @TIP(=MSG)";
                }
                else
                {
                    source += " @TIP(" + Tip + ")";
                }
            }

            source += " PAR@";

            return source;
        }

        // Reads Source definiton and sets class member variables accordingly
        [Localizable(false)]
        public void ParseSource()
        {
            // Clear current data
            ClearData();

            // Find beginning of the macro invocation
            var parSeqPos = DynamicLanguageHelper.FindOutsideText(@"?@", m_Source, 0);

            // No '?@' outside quoted text means there is no definition to read. ClearData has
            // already run, so the object stays cleared when this throws.
            if (parSeqPos < 0)
            {
                throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_brak_sekwencji_rozpoczęcia_definicji);
            }

            // Trace for '@PAR ?@S20|NAME|Prompt:'abc'@? @MSG(hi) PAR@': '?@' is at 5. The steps
            // below give m_Definition '?@S20|NAME|Prompt:'abc'@?', control options ' @MSG(hi)',
            // format '@S20', Name 'NAME', prompt 'Prompt', and the quoted abc as the value text.
            var defBeginPos = parSeqPos;

            // An EOL definition returns here with only name, format and types set. Its definition,
            // value and control options stay cleared.
            if (m_Source.ToUpper().Substring(parSeqPos, "?@EOL".Length) == "?@EOL")
            {
                Name = "EOL";
                Format = "@EOL";
                ControlType = DynamicParameterControlType.EOL;
                ValueType = DynamicParameterValueType.Text;
                Format = "@EOL";
                return;
            }

            // A label takes its text from between '?@ABC(' and the first ')' outside quoted text,
            // with quotes removed. Unlike EOL, parsing continues so that the end of the definition
            // and its control options are still found.
            if (m_Source.ToUpper().Substring(parSeqPos, "?@ABC(".Length) == "?@ABC(")
            {
                Name = "ABC";
                Format = "@ABC";
                ControlType = DynamicParameterControlType.Label;
                ValueType = DynamicParameterValueType.Text;

                // Look for closing parenthesis
                var closeParenthesisPos = DynamicLanguageHelper.FindOutsideText(@")", m_Source, parSeqPos);

                if (closeParenthesisPos >= 0)
                {
                    Value = DynamicLanguageHelper.RemoveSurroundingStrings(m_Source.Substring(parSeqPos + "?@ABC(".Length,
                        closeParenthesisPos - parSeqPos - "?@ABC(".Length), "'", true);
                }
            }

            // Find end of the parameter definition
            var defEndPos = FindEODef(m_Source, defBeginPos);

            if (defEndPos < 0)
            {
                throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_brak_zakonczenia);
            }

            // Extract parameter definition and control options
            m_Definition = m_Source.Substring(defBeginPos, defEndPos - defBeginPos + 1);

            // ' PAR@' is searched from the definition end. Without it, the options run to the end
            // of the source.
            var opPos = DynamicLanguageHelper.FindOutsideText(r: @" PAR@", s: m_Source, startFrom: defEndPos);

            if (opPos >= 0)
            {
                m_ControlOptions = m_Source.Substring(defEndPos + 1, opPos - defEndPos - 1);
            }
            else
            {
                m_ControlOptions = m_Source.Substring(defEndPos + 1);
            }

            // Execute additional operations for the ABC type - required to properly set variable values
            if (m_Source.ToUpper().Substring(parSeqPos, "?@ABC(".Length) == "?@ABC(")
            {
                // Labels skip format and value parsing; only options such as @H or @MSG are
                // applied to them.
                ParseControlOptions();
                return;
            }

            // Index 2 of m_Definition is the first character after '?@'. It is the type letter, or
            // 'H' for hidden followed by the type letter, hence the one- and two-character probes.
            var dbCtrlType = m_Definition.ToUpper().Substring(2, 1);
            var dbCtrlTypeH = m_Definition.ToUpper().Substring(2, 2);

            // Check for hidden flag - need to be set at this point to properly parse options
            if (m_Definition.Substring(2, 1).ToUpper() == "H")
            {
                Hidden = true;
            }

            // Option, dropdown and lookup formats contain their own parentheses and pipes. The
            // name separator is therefore the first '|' after the ')|', ')_Q|' or ')_NQ|' that
            // closes the format. In '?@O(1:A|2:B)|NAME|...' the pipes inside the list are skipped
            // and the separator is found at 12. The suffix searches use an upper-cased copy so
            // lower-case markers match too.
            if (dbCtrlType == "O" || dbCtrlTypeH == "HO" || dbCtrlType == "R" || dbCtrlTypeH == "HR" || dbCtrlType == "L" || dbCtrlTypeH == "HL")
            {
                opPos = DynamicLanguageHelper.FindOutsideText(@"(", m_Definition, 0);

                if (opPos < 0)
                {
                    throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_brak_nawiasu_otwierajacego_format_parametru_typu_O_lub_R);
                }

                int cpPos = DynamicLanguageHelper.FindOutsideText(@")|", m_Definition, opPos + 1);

                if (cpPos < 0)
                {
                    cpPos = DynamicLanguageHelper.FindOutsideText(@")_Q|", m_Definition.ToUpper(), opPos + 1);

                    if (cpPos < 0)
                    {
                        cpPos = DynamicLanguageHelper.FindOutsideText(@")_NQ|", m_Definition.ToUpper(), opPos + 1);

                        if (cpPos < 0)
                        {
                            throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_brak_nawiasu_zamykajacego_format_parametru_typu_O_lub_R);
                        }
                    }
                }

                parSeqPos = DynamicLanguageHelper.FindOutsideText(@"|", m_Definition, cpPos);
            }
            else
            {
                parSeqPos = DynamicLanguageHelper.FindOutsideText(@"|", m_Definition, 0);
            }

            if (parSeqPos < 0)
            {
                throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_brak_pierwszego_elementu_Pipe);
            }

            // Hidden formats start at the 'H' and others at the '@', so the type letter sits at
            // index 1 either way: '?@HS20|' gives 'HS20', and '?@S20|' gives '@S20'.
            if (Hidden)
            {
                m_Format = m_Definition.Substring(2, parSeqPos - 2);
            }
            else
            {
                m_Format = m_Definition.Substring(1, parSeqPos - 1);
            }

            // Parse format now - required to determine correctly whether name and/or prompt is defined
            ParseFormat();

            // Find second part that is a name of the parameter
            var parSeqPos2 = DynamicLanguageHelper.FindOutsideText(@"|", m_Definition, parSeqPos + 1);

            // Without a second pipe there is no separate name. The prompt then starts after the
            // first pipe, and the name is taken from the prompt below.
            if (parSeqPos2 < 0)
            {
                parSeqPos2 = parSeqPos;
            }

            // Find third part that is the parameter 'prompt'
            var parSeqPos3 = DynamicLanguageHelper.FindOutsideText(r: @":", s: m_Definition, startFrom: parSeqPos2 + 1);

            // The prompt ends at the first ':' outside quoted text after the name, so an unquoted
            // colon cannot appear in a prompt. A colon right after the pipe is an empty prompt and
            // throws.
            if (parSeqPos3 < 0)
            {
                throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_brak_pierwszego_elementu_Dwukropek);
            }

            if (parSeqPos3 <= parSeqPos2 + 1)
            {
                throw new ArgumentException(DynamicLanguageResources.Niepoprawna_definicja_parametru_dynamicznego_pusty_prompt);
            }

            m_Prompt = m_Definition.Substring(parSeqPos2 + 1, parSeqPos3 - parSeqPos2 - 1);

            // A name needs at least one character between the pipes. '|NAME|Prompt:' gives NAME,
            // while '|Prompt:' or '||Prompt:' reuse the prompt as the name.
            if (parSeqPos2 >= parSeqPos + 2)
            {
                m_Name = m_Definition.Substring(parSeqPos + 1, parSeqPos2 - parSeqPos - 1);
            }
            else
            {
                m_Name = m_Prompt;
            }

            // convert to uppercase on init
            this.Name = m_Name;

            // Find value of the parameter, note that CONDMSG command may be included in the definition too
            var valueEndPos = m_Definition.Length;
            var vStr = string.Empty;

            // The value is the text after the prompt's colon, minus a trailing '@?'. With colon
            // index 17 in a 25-character definition, the length is 25 - 17 - 3 = 5, which stops
            // just before '@?'.
            if (m_Definition.Substring(valueEndPos - 2) == "@?" && valueEndPos - 2 >= parSeqPos3 + 1 ||
                m_Definition.Substring(valueEndPos - 2) != "@?" && valueEndPos >= parSeqPos3 + 1)
            {
                if (m_Definition.Substring(valueEndPos - 2) == "@?")
                {
                    vStr = m_Definition.Substring(parSeqPos3 + 1, valueEndPos - parSeqPos3 + -3);
                }
                else
                {
                    vStr = m_Definition.Substring(parSeqPos3 + 1);
                }

                vStr = vStr.Trim();

                // A leading REG= in any case marks the value as stored in the registry or global
                // settings. The prefix is removed, and the rest, possibly empty, becomes the
                // default value.
                if (vStr.Length >= 4 && vStr.Substring(0, 4).ToUpper() == "REG=")
                {
                    if (vStr.Length >= 5)
                    {
                        vStr = vStr.Substring(4);
                    }
                    else
                    {
                        vStr = "";
                    }

                    m_ValueReadFromRegistry = true;
                }

                vStr = DynamicLanguageHelper.RemoveSurroundingStrings(vStr, "'", false);

                // In case of option 'O' type, match the value with the options
                if (ControlType == DynamicParameterControlType.Option && Options != null)
                {
                    var valueFound = false;

                    foreach (var kvp in Options)
                    {
                        if (Convert.ToString(kvp.Value) == vStr)
                        {
                            valueFound = true;
                            break;
                        }
                    }

                    if (!valueFound)
                    {
                        foreach (var kvp in Options)
                        {
                            if (kvp.Key == vStr)
                            {
                                vStr = Convert.ToString(kvp.Value);
                                valueFound = true;
                                break;
                            }
                        }
                    }
                }
            }

            // In case of 'Dropdown' and 'Lookup' type drop down or lookup controls containing ' marker, remove it
            if (dbCtrlType == "L" || dbCtrlTypeH == "HL" || dbCtrlType == "R" || dbCtrlTypeH == "HR")
            {
                // Removes a single quote directly after the first pipe, so 17|'Test becomes
                // 17|Test before ParseValue splits it into id and code.
                int cLen = DynamicLanguageHelper.FindOutsideText(@"|", vStr);

                if (cLen >= 0 && cLen < vStr.Length - 1)
                {
                    if (vStr.Substring(cLen + 1, 1) == "'")
                    {
                        vStr = vStr.Substring(0, cLen + 1) + vStr.Substring(cLen + 2);
                    }
                }
            }

            // Value parsing comes after ParseFormat because it switches on m_ValueType and
            // m_ControlType and reads m_Options, m_DropItems and m_lookupData. Options are applied
            // last.
            ParseValue(vStr);
            ParseControlOptions();
        }

        // Reads registry/global settings value
        [Localizable(false)]
        public void ReadValueFromRegistry(string _obszar, bool _std, bool zestaw, int _id)
        {
            // Does nothing unless the value was marked REG=. Each typed read returns a nullable
            // result, and null keeps the current typed field. A non-null result also replaces
            // m_Value, so a Boolean read leaves a bool there rather than text, and sets
            // ValueReadFromRegistrySet. Fields are written directly, so no PropertyChanged is
            // raised.
            if (!m_ValueReadFromRegistry)
            {
                return;
            }

            object? value;

            switch (m_ValueType)
            {
                case DynamicParameterValueType.Boolean:
                    var boolValue = _dynamicParameterHandler.ReadBooleanValue(_obszar, _std, zestaw, _id, m_OrgName);
                    m_BooleanValue = boolValue ?? m_BooleanValue;
                    value = boolValue;
                    break;
                case DynamicParameterValueType.Complex:
                    var complexValue = _dynamicParameterHandler.ReadComplexValue(_obszar, _std, zestaw, _id, m_OrgName);
                    m_ComplexValue = complexValue ?? m_ComplexValue;
                    value = complexValue;
                    break;
                case DynamicParameterValueType.Date:
                    var dateValue = _dynamicParameterHandler.ReadDateValue(_obszar, _std, zestaw, _id, m_OrgName);
                    m_DateTimeValue = dateValue ?? m_DateTimeValue;
                    value = dateValue;
                    break;
                case DynamicParameterValueType.Time:
                    var timeValue = _dynamicParameterHandler.ReadTimeValue(_obszar, _std, zestaw, _id, m_OrgName);
                    m_DateTimeValue = timeValue ?? m_DateTimeValue;
                    value = timeValue;
                    break;
                case DynamicParameterValueType.DateTime:
                    var dateTimeValue = _dynamicParameterHandler.ReadDateTimeValue(_obszar, _std, zestaw, _id, m_OrgName);
                    m_DateTimeValue = dateTimeValue ?? m_DateTimeValue;
                    value = dateTimeValue;
                    break;
                default:
                    value = _dynamicParameterHandler.ReadRawValue(_obszar, _std, zestaw, _id, m_OrgName);
                    break;
            }

            if (value != null)
            {
                m_Value = value;
                m_ValueReadFromRegistrySet = true;
            }
        }

        // Reads registry/global settings value - filters area
        [Localizable(false)]
        public void ReadValueFromRegistryFiltersArea(bool _std, string? _procName, string _listName, string _filterName)
        {
            // Follows the same flow as ReadValueFromRegistry, but the handler is addressed by
            // procedure, list and filter names instead of the area and id arguments.
            if (!m_ValueReadFromRegistry)
            {
                return;
            }

            object? value;

            switch (m_ValueType)
            {
                case DynamicParameterValueType.Boolean:
                    var boolValue = _dynamicParameterHandler.ReadBooleanFilterValue(_procName, _listName, _filterName, m_OrgName);
                    m_BooleanValue = boolValue ?? m_BooleanValue;
                    value = boolValue;
                    break;
                case DynamicParameterValueType.Complex:
                    var complexValue = _dynamicParameterHandler.ReadComplexFilterValue(_procName, _listName, _filterName, m_OrgName);
                    m_ComplexValue = complexValue ?? m_ComplexValue;
                    value = complexValue;
                    break;
                case DynamicParameterValueType.Date:
                    var dateValue = _dynamicParameterHandler.ReadDateFilterValue(_procName, _listName, _filterName, m_OrgName);
                    m_DateTimeValue = dateValue ?? m_DateTimeValue;
                    value = dateValue;
                    break;
                case DynamicParameterValueType.Time:
                    var timeValue = _dynamicParameterHandler.ReadTimeFilterValue(_procName, _listName, _filterName, m_OrgName);
                    m_DateTimeValue = timeValue ?? m_DateTimeValue;
                    value = timeValue;
                    break;
                case DynamicParameterValueType.DateTime:
                    var dateTimeValue = _dynamicParameterHandler.ReadDateTimeFilterValue(_procName, _listName, _filterName, m_OrgName);
                    m_DateTimeValue = dateTimeValue ?? m_DateTimeValue;
                    value = dateTimeValue;
                    break;
                default:
                    value = _dynamicParameterHandler.ReadRawFilterValue(_procName, _listName, _filterName, m_OrgName);
                    break;
            }

            if (value != null)
            {
                m_Value = value;
                m_ValueReadFromRegistrySet = true;
            }
        }

        // Saves registry/global settings value
        [Localizable(false)]
        public void SaveValueInRegistry(string _obszar, bool _std, bool zestaw, int _id)
        {
            // Writes back only parameters marked REG=. The typed field matching m_ValueType is
            // saved, and any other type saves m_Value as an object; all are saved under OrgName.
            if (!m_ValueReadFromRegistry)
            {
                return;
            }

            switch (m_ValueType)
            {
                case DynamicParameterValueType.Boolean:
                    _dynamicParameterHandler.SaveBooleanValue(_obszar, _std, zestaw, _id, m_OrgName, m_BooleanValue);
                    break;
                case DynamicParameterValueType.Complex:
                    _dynamicParameterHandler.SaveComplexValue(_obszar, _std, zestaw, _id, m_OrgName, m_ComplexValue);
                    break;
                case DynamicParameterValueType.Date:
                    _dynamicParameterHandler.SaveDateValue(_obszar, _std, zestaw, _id, m_OrgName, m_DateTimeValue);
                    break;
                case DynamicParameterValueType.Time:
                    _dynamicParameterHandler.SaveTimeValue(_obszar, _std, zestaw, _id, m_OrgName, m_DateTimeValue);
                    break;
                case DynamicParameterValueType.DateTime:
                    _dynamicParameterHandler.SaveDateTimeValue(_obszar, _std, zestaw, _id, m_OrgName, m_DateTimeValue);
                    break;
                default:
                    _dynamicParameterHandler.SaveObjectValue(_obszar, _std, zestaw, _id, m_OrgName, m_Value);
                    break;
            }
        }

        // Saves registry/global settings value - filter area
        [Localizable(false)]
        public void SaveValueInRegistryFiltersArea(bool _std, string _procName, string _listName, string _filterName)
        {
            // Filter-area counterpart of SaveValueInRegistry, keyed by procedure, list and filter
            // names plus OrgName.
            if (!m_ValueReadFromRegistry)
            {
                return;
            }

            switch (m_ValueType)
            {
                case DynamicParameterValueType.Boolean:
                    _dynamicParameterHandler.SaveBooleanFilterValue(_procName, _listName, _filterName, m_OrgName, m_BooleanValue);
                    break;
                case DynamicParameterValueType.Complex:
                    _dynamicParameterHandler.SaveComplexFilterValue(_procName, _listName, _filterName, m_OrgName, m_ComplexValue);
                    break;
                case DynamicParameterValueType.Date:
                    _dynamicParameterHandler.SaveDateFilterValue(_procName, _listName, _filterName, m_OrgName, m_DateTimeValue);
                    break;
                case DynamicParameterValueType.Time:
                    _dynamicParameterHandler.SaveTimeFilterValue(_procName, _listName, _filterName, m_OrgName, m_DateTimeValue);
                    break;
                case DynamicParameterValueType.DateTime:
                    _dynamicParameterHandler.SaveDateTimeFilterValue(_procName, _listName, _filterName, m_OrgName, m_DateTimeValue);
                    break;
                default:
                    _dynamicParameterHandler.SaveObjectFilterValue(_procName, _listName, _filterName, m_OrgName, m_Value);
                    break;
            }
        }

        #endregion Public Methods

        #region Private methods

        // Clears member variables
        private void ClearData()
        {
            // Resets parsed fields through the backing fields, so no PropertyChanged fires.
            // m_Source, m_DynamicVariables, m_CheckedIDs, m_Options, m_DropItems, m_HasValueRange,
            // m_ValueSetByInheritance and m_EvaluateOrder are left as they were.
            m_Definition = string.Empty;
            m_ControlOptions = string.Empty;
            m_Name = string.Empty;
            m_OrgName = string.Empty;
            m_Prompt = string.Empty;
            m_ValueType = DynamicParameterValueType.None;
            m_Value = null;
            m_DateTimeValue = DateTime.MinValue;
            m_BooleanValue = false;
            m_ComplexValue = new ComplexValue(0, null);
            m_ValueExpression = null;
            m_ValueExpressionContainsParametersCalls = false;
            m_ValueReadFromRegistry = false;
            m_ValueReadFromRegistrySet = false;
            m_ValidationExpression = null;
            m_ValidationResult = true;
            m_ValidationErrorMessage = null;
            m_CanBeNegative = false;
            m_Size = 0;
            m_DecimalPrecision = 0;
            m_lookupData = null;
            m_SQLQuery = null;
            m_FileDirDialogMode = DynamicParameterFileDirDialogMode.None;
            m_FileDirFilters = string.Empty;
            m_FileDirDefaultFilter = string.Empty;
            m_Format = string.Empty;
            m_FormatExpression = null;
            m_PrintoutModifiers = null;
            m_ControlType = DynamicParameterControlType.None;
            m_Hidden = false;
            m_HideExpression = null;
            m_Disabled = false;
            m_DisableExpression = null;
            m_UpperCase = false;
            m_UpperCaseExpression = null;
            m_ValueRangeMin = decimal.MinValue;
            m_ValueRangeMax = decimal.MaxValue;
            m_ValueStep = 0;
            m_Width = -1;
            m_PromptWidth = -1;
            m_Height = -1;
            m_Seq = -1;
            m_Msg = string.Empty;
            m_Tip = string.Empty;
        }

        // Finds end of the definition
        [Localizable(false)]
        private int FindEODef(string def, int startFrom)
        {
            // startFrom is the index of '?@'. If an '@?' appears before the next '?@', or no later
            // '?@' exists, the end is the '?' of that '@?': 24 for '?@S20|NAME|Prompt:'abc'@?'
            // starting at 0. Otherwise the end is searched by type, from the value's colon, with
            // FindDynamicParameterEOV.
            var defEndPos = startFrom;

            // Check for '@?' - it indicates end of macro
            var defEndPosAlt = DynamicLanguageHelper.FindOutsideText(r: @"@?", s: def, startFrom: defEndPos);
            var defEndPosAlt2 = DynamicLanguageHelper.FindOutsideText(r: @"?@", s: def, startFrom: defEndPos + 1);
            defEndPosAlt2 = DynamicLanguageHelper.FindOutsideText(r: @"?@", s: def, startFrom: defEndPos + 1);

            if (defEndPosAlt >= 0)
            {
                if (defEndPosAlt < defEndPosAlt2 || defEndPosAlt2 < 0)
                {
                    return defEndPosAlt + 1;
                }
            }

            int opPos, cpPos;
            // defEndPos + 2 is the type letter after '?@', with an 'H' in front of it for hidden
            // definitions.
            string dbCtrlType = def.ToUpper().Substring(defEndPos + 2, 1);
            string dbCtrlTypeH = def.ToUpper().Substring(defEndPos + 2, 2);

            if (dbCtrlType == "O" || dbCtrlTypeH == "HO")
            {
                // For options the colon is searched after the first ')', so colons inside the
                // key:value list are skipped.
                opPos = DynamicLanguageHelper.FindOutsideText(")", def, defEndPos);

                if (opPos < 0)
                {
                    // When the needed ')' or ':' is missing, this method returns 0 rather than a
                    // negative index.
                    return 0;
                }

                cpPos = DynamicLanguageHelper.FindOutsideText(":", def, opPos);

                if (cpPos < 0)
                {
                    return 0;
                }

                return DynamicLanguageHelper.FindDynamicParameterEOV(def, cpPos + 1);
            }
            else if (dbCtrlType == "L" || dbCtrlTypeH == "HL" || dbCtrlType == "R" || dbCtrlTypeH == "HR")
            {
                opPos = DynamicLanguageHelper.FindOutsideText(")|", def, defEndPos);

                if (opPos < 0)
                {
                    return 0;
                }

                cpPos = DynamicLanguageHelper.FindOutsideText(":", def, opPos);

                if (cpPos < 0)
                {
                    return 0;
                }

                // The first '|' in the value, as in id|code, is replaced by 'A' in this local copy
                // before the end search. The copy keeps its length, so the returned index still
                // fits the caller's string.
                var cPos = DynamicLanguageHelper.FindOutsideText("|", def, cpPos + 1);

                if (cPos >= 0)
                {
                    def = def.Substring(0, cPos) + "A" + def.Substring(cPos + 1);
                }

                return DynamicLanguageHelper.FindDynamicParameterEOV(def, cpPos + 1);
            }
            else
            {
                cpPos = DynamicLanguageHelper.FindOutsideText(":", def, defEndPos);

                if (cpPos < 0)
                {
                    return 0;
                }

                return DynamicLanguageHelper.FindDynamicParameterEOV(def, cpPos + 1);
            }
        }

        // Parses format of the parameter
        [Localizable(false)]
        private void ParseFormat()
        {
            m_Format.Trim();

            // Works on a copy so m_Format keeps its markers. The loop strips one trailing marker
            // per pass, case-insensitively, until none matches. '@S20_XML__Q' loses '_Q', then
            // '_XML_', leaving '@S20'.
            string tmpStr = m_Format;

            // Process special markers
            while (RemQ(@"_Q", ref tmpStr) || RemQ(@"_NQ", ref tmpStr) || RemQ(@"_DQ", ref tmpStr) ||
                RemQ(@"_RES2_", ref tmpStr) || RemQ(@"_YMD_", ref tmpStr) || RemQ(@"_XML_", ref tmpStr)
                ) ;

            if (tmpStr == "@ABC")
            {
                ControlType = DynamicParameterControlType.Label;
                ValueType = DynamicParameterValueType.Text;
            }
            else if (tmpStr == "@EOL")
            {
                ControlType = DynamicParameterControlType.EOL;
                ValueType = DynamicParameterValueType.Text;
            }
            else
            {
                // A bare '@' or 'H', with no type letter, becomes a 20-character text box.
                if (tmpStr.Length == 1)
                {
                    tmpStr += @"S20";
                }

                // A '{' outside quoted text marks a computed format. The option, dropdown and
                // lookup cases below then skip their list, item loading or lookup data.
                if (DynamicLanguageHelper.FindOutsideText(@"{", tmpStr) >= 0)
                {
                    m_FormatExpression = tmpStr;
                }

                switch (tmpStr.Substring(1, 1).ToUpper())
                {
                    case @"N":
                        // '@N-5.2' has its dot at 4, so it is a DecimalNumber with negatives
                        // allowed, size '5' read from index 3, and precision 2. '@N8' is an
                        // IntegerNumber of size 8. Non-numeric size text throws FormatException
                        // from Convert.ToInt32.
                        var dpos = tmpStr.IndexOf(@".");

                        if (dpos < 0)
                        {
                            m_ValueType = DynamicParameterValueType.IntegerNumber;
                        }
                        else
                        {
                            m_ValueType = DynamicParameterValueType.DecimalNumber;
                        }

                        var parFStart = 2;

                        if (tmpStr.Substring(2, 1) == @"-")
                        {
                            m_CanBeNegative = true;
                            parFStart += 1;
                        }

                        if (dpos < 0)
                        {
                            m_Size = Convert.ToInt32(tmpStr.Substring(parFStart));
                        }
                        else
                        {
                            m_Size = Convert.ToInt32(tmpStr.Substring(parFStart, dpos - parFStart));
                            m_DecimalPrecision = Convert.ToInt32(tmpStr.Substring(dpos + 1));
                        }

                        m_ControlType = DynamicParameterControlType.Spin;
                        break;

                    case @"D":
                        // '@DT' selects DateTime, and anything else after D, such as '@D17',
                        // selects Date. The digits are not read.
                        if (tmpStr.Length > 1 && tmpStr.Substring(2, 1).ToUpper() == @"T")
                        {
                            m_ValueType = DynamicParameterValueType.DateTime;
                            m_ControlType = DynamicParameterControlType.DateTime;
                        }
                        else
                        {
                            m_ValueType = DynamicParameterValueType.Date;
                            m_ControlType = DynamicParameterControlType.Date;
                        }

                        break;

                    case @"T":
                        m_ValueType = DynamicParameterValueType.Time;
                        m_ControlType = DynamicParameterControlType.Time;
                        break;

                    case @"S":
                        m_ValueType = DynamicParameterValueType.Text;
                        var parFStart2 = 2;

                        // Size failures are swallowed and keep the previous m_Size, which is 0
                        // after ClearData, e.g. for '@S' with no digits.
                        try
                        {
                            m_Size = Convert.ToInt32(tmpStr.Substring(parFStart2));
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                        m_ControlType = DynamicParameterControlType.TextBox;
                        break;

                    case @"M":
                        m_ValueType = DynamicParameterValueType.Text;
                        var parFStart3 = 2;

                        try
                        {
                            m_Size = Convert.ToInt32(tmpStr.Substring(parFStart3));
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                        m_ControlType = DynamicParameterControlType.TextBoxM;
                        break;

                    case @"X":
                        m_ValueType = DynamicParameterValueType.Boolean;
                        m_ControlType = DynamicParameterControlType.CheckBox;
                        break;

                    case @"O":
                        m_ValueType = DynamicParameterValueType.IntegerNumber;
                        m_ControlType = DynamicParameterControlType.Option;

                        // The options dictionary is rebuilt on every format parse; a '{' in the
                        // format leaves it empty.
                        if (m_Options != null)
                        {
                            m_Options.Clear();
                            m_Options = null;
                        }

                        m_Options = new Dictionary<string, object>();

                        if (DynamicLanguageHelper.FindOutsideText("{", tmpStr, 0) >= 0)
                        {
                            break;
                        }

                        // The text after '@O(' goes through RemoveSurroundingStrings with ')' and
                        // is then split. Each key runs from the previous '|' to its ':', and each
                        // value up to the next '|' or the end, so '1:First|2:Second' yields
                        // 1→First and 2→Second. A repeated key makes Dictionary.Add throw
                        // ArgumentException.
                        var parSOp = tmpStr.Substring(3);
                        parSOp = DynamicLanguageHelper.RemoveSurroundingStrings(parSOp, ")", true);

                        if (DynamicLanguageHelper.FindOutsideText("{", tmpStr, 0) >= 0)
                        {
                            break;
                        }

                        var cpos = 0;
                        var oldpos = -1;

                        while (true)
                        {
                            int npos;
                            var vpos = DynamicLanguageHelper.FindOutsideText(@":", parSOp, cpos);

                            if (vpos < 0)
                            {
                                break;
                            }

                            npos = DynamicLanguageHelper.FindOutsideText(@"|", parSOp, vpos + 1);

                            if (npos < 0)
                            {
                                m_Options.Add(parSOp.Substring(oldpos + 1, vpos - oldpos - 1), parSOp.Substring(vpos + 1));
                                break;
                            }
                            else
                            {
                                m_Options.Add(parSOp.Substring(oldpos + 1, vpos - oldpos - 1), parSOp.Substring(vpos + 1, npos - vpos - 1));
                                oldpos = npos;
                                cpos = npos;
                            }
                        }

                        break;

                    case @"R":
                        m_ValueType = DynamicParameterValueType.Complex;

                        // The query is everything between the first '(' and the last ')', so
                        // nested parentheses survive. Items are loaded from the handler at once
                        // unless the format is computed or the query holds the marker tested
                        // below; in that case DropItems is left as it was.
                        var tmpPos = tmpStr.IndexOf(@"(", 0);
                        var tmpEndPos = tmpStr.LastIndexOf(@")", tmpStr.Length - 1);

                        if (tmpPos >= 0 && tmpEndPos >= 0)
                        {
                            m_SQLQuery = tmpStr.Substring(tmpPos + 1, tmpEndPos - tmpPos - 1);
                        }

                        if (DynamicLanguageHelper.FindOutsideText(@"{", tmpStr, 0) < 0 && !m_SQLQuery.Contains(@"*CDN_FiltrApp*"))
                        {
                            m_DropItems = _dynamicParameterHandler.GetDropdownItems(m_SQLQuery);
                            OnPropertyChanged("DropItems");
                        }

                        m_ControlType = DynamicParameterControlType.DropDown;
                        break;

                    case @"L":
                        m_ValueType = DynamicParameterValueType.Complex;
                        // Index 2 is N or S for a numeric or text lookup, and an optional '-' at
                        // index 3 allows negatives. The size runs from there to the first '(', so
                        // '@LN10(...)' gives size 10. The whole format string is handed to
                        // FromSourceFormat unless it is computed.
                        var parLStart = 3;

                        if (tmpStr.Substring(3, 1) == @"-")
                        {
                            m_CanBeNegative = true;
                            parLStart += 1;
                        }

                        var l2Pos = tmpStr.IndexOf(@"(");

                        if (l2Pos >= 0)
                        {
                            m_Size = Convert.ToInt32(tmpStr.Substring(parLStart, l2Pos - parLStart));
                        }

                        if (tmpStr.Substring(2, 1).ToUpper() == @"N")
                        {
                            m_ControlType = DynamicParameterControlType.LookupNum;
                        }
                        else
                        {
                            m_ControlType = DynamicParameterControlType.LookupText;
                        }

                        if (DynamicLanguageHelper.FindOutsideText(@"{", tmpStr, 0) >= 0)
                        {
                            break;
                        }

                        m_lookupData = DynamicParameterLookupData.FromSourceFormat(tmpStr);
                        break;

                    case @"F":
                        // Set default value type
                        m_ValueType = DynamicParameterValueType.Text;
                        // Starting index of file-directory parameters in source format, e.g. "Fn(F" etc.
                        var pStart = 3;

                        // Set to default
                        m_ControlType = DynamicParameterControlType.FileDialog;
                        m_FileDirDialogMode = DynamicParameterFileDirDialogMode.None;

                        // Without '(', the parameter stays a plain file dialog with no size.
                        // Otherwise the size is read from index 3 up to '('. A first argument
                        // starting with F picks a file dialog (client variant for FILECLIENT), and
                        // one starting with D picks a directory dialog (client variant for
                        // DIRCLIENT). Two further markers select separate read-file and directory
                        // types.
                        var fPos = tmpStr.IndexOf(@"(");

                        if (fPos < 0)
                        {
                            break;
                        }

                        m_Size = Convert.ToInt32(tmpStr.Substring(pStart, fPos - pStart));
                        var ftmp = tmpStr.Substring(fPos + 1).Trim();

                        if (ftmp.Substring(0, 1).ToUpper() == "F")
                        {
                            if (ftmp.ToUpper().Contains("FILECLIENT"))
                            {
                                m_ControlType = DynamicParameterControlType.FileDialogClient;
                            }
                            else
                            {
                                m_ControlType = DynamicParameterControlType.FileDialog;
                            }
                        }
                        else if (ftmp.ToUpper().Contains("IBARD24FILE"))
                        {
                            m_ControlType = DynamicParameterControlType.IBard24ReadFileDialog;
                        }
                        else if (ftmp.Substring(0, 1).ToUpper() == "D")
                        {
                            if (ftmp.ToUpper().Contains("DIRCLIENT"))
                            {
                                m_ControlType = DynamicParameterControlType.DirDialogClient;
                            }
                            else
                            {
                                m_ControlType = DynamicParameterControlType.DirDialog;
                            }
                        }
                        else if (ftmp.ToUpper().Contains("IBARD24DIR"))
                        {
                            m_ControlType = DynamicParameterControlType.IBard24DirDialog;
                        }

                        fPos = ftmp.IndexOf(@",");

                        if (fPos < 0)
                        {
                            break;
                        }

                        // The first letter of the second argument sets the mode: O for Open, S for
                        // Save. Save also switches the read-file variant to its save counterpart.
                        ftmp = ftmp.Substring(fPos + 1).Trim();

                        if (ftmp.Substring(0, 1).ToUpper() == "O")
                        {
                            m_FileDirDialogMode = DynamicParameterFileDirDialogMode.Open;
                        }
                        else if (ftmp.Substring(0, 1).ToUpper() == "S")
                        {
                            if (m_ControlType == DynamicParameterControlType.IBard24ReadFileDialog)
                            {
                                m_ControlType = DynamicParameterControlType.IBard24SaveFileDialog;
                            }

                            m_FileDirDialogMode = DynamicParameterFileDirDialogMode.Save;
                        }

                        // Directory dialogs stop here; only the file dialog types read filters and
                        // a default filter.
                        if (m_ControlType != DynamicParameterControlType.FileDialog && m_ControlType != DynamicParameterControlType.FileDialogClient &&
                            m_ControlType != DynamicParameterControlType.IBard24ReadFileDialog &&
                            m_ControlType != DynamicParameterControlType.IBard24SaveFileDialog)
                        {
                            break;
                        }

                        fPos = ftmp.IndexOf(@",");

                        if (fPos < 0)
                        {
                            break;
                        }

                        // For a file dialog in Open mode whose remaining arguments are a quoted
                        // filter list followed by ',1)', the filter text before that comma, less
                        // its last character, goes through RemoveSurroundingStrings with a quote
                        // into m_FileDirFilters. The text after the comma up to ')' gives the
                        // default filter '1'.
                        ftmp = ftmp.Substring(fPos + 1);
                        fPos = ftmp.IndexOf(@",");

                        if (fPos < 0)
                        {
                            break;
                        }

                        ftmp = ftmp.Trim();
                        m_FileDirFilters = DynamicLanguageHelper.RemoveSurroundingStrings(ftmp.Substring(0, fPos - 1), @"'", true);
                        ftmp = ftmp.Substring(fPos + 1).Trim();
                        fPos = DynamicLanguageHelper.FindOutsideText(@")", ftmp, 0);

                        if (fPos < 0)
                        {
                            break;
                        }

                        m_FileDirDefaultFilter = ftmp.Substring(0, fPos);
                        break;

                    // Any other type letter is treated as a text box with no size read.
                    default:
                        m_ValueType = DynamicParameterValueType.Text;
                        m_ControlType = DynamicParameterControlType.TextBox;
                        break;
                }
            }
        }

        private bool RemQ(string q, ref string format)
        {
            // Removes q from the end of format when the upper-cased format ends with it. Since q
            // is given in upper case, '@s20_q' also loses '_q'. The return value tells the
            // caller's loop whether to try again.
            if (format.Length < q.Length)
            {
                return false;
            }

            if (format.ToUpper().LastIndexOf(q) == format.Length - q.Length)
            {
                format = format.Substring(0, format.Length - q.Length);

                return true;
            }
            else
            {
                return false;
            }
        }

        // Parses parameter value based on the expression type
        private void ParseValue(string vStr)
        {
            // v2Str starts as the raw text and is replaced by the computed result when a value
            // expression exists. A value wrapped in braces becomes m_ValueExpression. If that
            // value also contains '??' or '?@', it refers to other parameters, and the whole
            // switch is skipped, leaving the typed fields at their cleared defaults.
            var v2Str = vStr;

            // Check for arguments of the format {aaa}
            if (vStr.Length >= 2 && vStr.Substring(0, 1) == @"{" && vStr.Substring(vStr.Length - 1, 1) == @"}")
            {
                m_ValueExpression = vStr;

                if (DynamicLanguageHelper.FindOutsideText(@"??", m_ValueExpression, 0) >= 0 ||
                    DynamicLanguageHelper.FindOutsideText(@"?@", m_ValueExpression, 0) >= 0
                    )
                {
                    m_ValueExpressionContainsParametersCalls = true;
                }
            }

            if (!m_ValueExpressionContainsParametersCalls)
            {
                switch (m_ValueType)
                {
                    case DynamicParameterValueType.Text:
                        var exprMgrT = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            // Compute receives the braced text plus the dynamic variables and
                            // checked IDs; plain text only loses its surrounding quotes.
                            v2Str = exprMgrT.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }
                        else
                        {
                            v2Str = DynamicLanguageHelper.RemoveSurroundingStrings(vStr, @"'", true);
                        }

                        m_Value = v2Str;
                        break;

                    case DynamicParameterValueType.IntegerNumber:
                    case DynamicParameterValueType.DecimalNumber:
                        var exprMgrND = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrND.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }
                        // Numbers stay strings in m_Value, and an empty result becomes '0'.
                        // Conversion to decimal happens later, for instance in DisplayValue and
                        // MakeSource.
                        if (string.IsNullOrEmpty(v2Str))
                        {
                            v2Str = "0";
                        }
                        m_Value = v2Str;
                        break;

                    case DynamicParameterValueType.Date:
                        // m_Value keeps the raw text, while the parsed date goes to
                        // m_DateTimeValue. An integer result is passed to the Cla2DateTime
                        // expression function. Other text goes to Convert.ToDateTime with the
                        // current culture, and empty text gives today's date.
                        m_Value = v2Str;
                        var exprMgrD = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrD.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }

                        var exprD = _dynamicLanguageFactory.CreateDynamicExpression();
                        int intD;
                        bool ok = false;

                        if (int.TryParse(v2Str, out intD))
                        {
                            ok = true;
                        }

                        if (ok)
                        {
                            m_DateTimeValue = Convert.ToDateTime(exprD.Evaluate("Cla2DateTime(" + v2Str + ")", null, false));
                        }
                        else if (v2Str != string.Empty)
                        {
                            m_DateTimeValue = Convert.ToDateTime(v2Str);
                        }
                        else
                        {
                            m_DateTimeValue = DateTime.Today;
                        }

                        break;

                    case DynamicParameterValueType.Time:
                        m_Value = v2Str;
                        var exprMgrT2 = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrT2.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }

                        // Integers go through the Cla2Time expression function, and other text
                        // goes through Str2Time, whose null result keeps the previous
                        // m_DateTimeValue. Empty text uses the current time, formatted as
                        // HH:mm:ss.fff and parsed the same way.
                        var exprT = _dynamicLanguageFactory.CreateDynamicExpression();
                        int intT;
                        bool ok2 = false;

                        if (int.TryParse(v2Str, out intT))
                        {
                            ok2 = true;
                        }

                        if (ok2)
                        {
                            m_DateTimeValue = Convert.ToDateTime(exprT.Evaluate("Cla2Time(" + v2Str + ")", null, false));
                        }
                        else if (v2Str != string.Empty)
                        {
                            m_DateTimeValue = DynamicLanguageHelper.Str2Time(v2Str) ?? m_DateTimeValue;
                        }
                        else
                        {
                            var tmp = DateTime.Now;
                            m_DateTimeValue = DynamicLanguageHelper.Str2Time(tmp.Hour.ToString("00") + ":" +
                            tmp.Minute.ToString("00") + ":" + tmp.Second.ToString("00") + "." + tmp.Millisecond.ToString("000")) ?? m_DateTimeValue;
                        }

                        break;

                    case DynamicParameterValueType.DateTime:
                        m_Value = v2Str;
                        var exprMgrDT = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrDT.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }

                        var exprDT = _dynamicLanguageFactory.CreateDynamicExpression();
                        int intDT;
                        bool ok3 = false;

                        if (int.TryParse(v2Str, out intDT))
                        {
                            ok3 = true;
                        }

                        if (ok3)
                        {
                            m_DateTimeValue = Convert.ToDateTime(exprDT.Evaluate("Cla2DateTime(" + v2Str + ")", null, false));
                        }
                        else if (v2Str != string.Empty)
                        {
                            m_DateTimeValue = Convert.ToDateTime(v2Str);
                        }
                        else
                        {
                            // Empty DateTime text means now, including the time of day, whereas
                            // Date uses today at midnight.
                            m_DateTimeValue = DateTime.Now;
                        }

                        break;

                    case DynamicParameterValueType.Boolean:
                        var exprMgrB = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrB.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }
                        else
                        {
                            v2Str = DynamicLanguageHelper.RemoveSurroundingStrings(vStr, @"'", true);
                        }

                        m_Value = v2Str;

                        // Only null, empty or '0' give false; '1', 'abc' and even 'False' all
                        // count as true.
                        if (v2Str == null || v2Str == "0" || v2Str == string.Empty)
                        {
                            m_BooleanValue = false;
                        }
                        else
                        {
                            m_BooleanValue = true;
                        }

                        break;

                    case DynamicParameterValueType.Complex:
                        var exprMgrC = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrC.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }

                        // With a pipe, the code is everything after the first pipe outside quoted
                        // text. A leading pipe gives Id 0 and Value set to the code. Otherwise the
                        // prefix is converted with Convert.ToInt32, which throws on non-numeric
                        // text, and Value becomes the Id. '17|Test' gives Id 17, Code 'Test' and
                        // Value 17.
                        var pipePos = DynamicLanguageHelper.FindOutsideText(@"|", v2Str);

                        if (pipePos >= 0)
                        {
                            m_ComplexValue.Code = v2Str.Substring(pipePos + 1);

                            if (pipePos == 0)
                            {
                                m_ComplexValue.Id = 0;
                                m_Value = m_ComplexValue.Code;
                            }
                            else
                            {
                                m_ComplexValue.Id = Convert.ToInt32(v2Str.Substring(0, pipePos));
                                m_Value = m_ComplexValue.Id;
                            }
                        }
                        else if (this.m_ControlType == DynamicParameterControlType.DropDown)
                        {
                            // A dropdown value without a pipe may be an id or a code. A numeric
                            // value takes its code from the item whose key text matches, or the
                            // PozycjaBrak resource text when none does. Other text is kept as the
                            // code, and the id comes from the item whose display text matches,
                            // staying 0 otherwise. Value ends as the Id either way.
                            bool intSuccess = false;

                            try
                            {
                                m_ComplexValue.Id = Convert.ToInt32(v2Str);
                                intSuccess = true;
                            }
                            catch (Exception)
                            {
                                m_ComplexValue.Code = Convert.ToString(v2Str);
                            }

                            if (intSuccess)
                            {
                                m_ComplexValue.Code = DynamicLanguageResources.PozycjaBrak;

                                if (m_DropItems != null)
                                {
                                    foreach (var kvp in m_DropItems)
                                    {
                                        if (Convert.ToString(kvp.Key) == Convert.ToString(m_ComplexValue.Id))
                                        {
                                            m_ComplexValue.Code = Convert.ToString(kvp.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                m_ComplexValue.Id = 0;

                                if (m_DropItems != null)
                                {
                                    foreach (var kvp in m_DropItems)
                                    {
                                        if (Convert.ToString(kvp.Value) == Convert.ToString(m_ComplexValue.Code))
                                        {
                                            m_ComplexValue.Id = Convert.ToInt32(kvp.Key);
                                            break;
                                        }
                                    }
                                }
                            }

                            m_Value = m_ComplexValue.Id;
                        }
                        else
                        {
                            // Other complex controls without a pipe keep the whole text as the
                            // code, with Id 0.
                            m_ComplexValue.Id = 0;
                            m_ComplexValue.Code = v2Str;
                            m_Value = m_ComplexValue.Code;
                        }

                        // For lookups with lookup data, the handler's LookupValue result replaces
                        // both the Id and the Code of the parsed pair. m_Value is not updated from
                        // it.
                        if ((this.m_ControlType == DynamicParameterControlType.LookupNum || this.m_ControlType == DynamicParameterControlType.LookupText) && m_lookupData != null)
                        {
                            var lookupValue = _dynamicParameterHandler.LookupValue(m_lookupData, m_ComplexValue);

                            m_ComplexValue.Code = lookupValue.Code;
                            m_ComplexValue.Id = lookupValue.Id;
                        }

                        break;
                    default:
                        // Types without their own case, including None, store the computed or raw
                        // text.
                        var exprMgrX = _dynamicLanguageFactory.CreateDynamicExpressionManager();

                        if (m_ValueExpression != null && m_ValueExpression != string.Empty)
                        {
                            v2Str = exprMgrX.Compute(vStr, null, m_DynamicVariables, m_CheckedIDs);
                        }

                        m_Value = v2Str;
                        break;
                }
            }
        }

        // Sets options of the parameter
        private void ParseControlOptions()
        {
            string tmpDef;

            // Range and step values are parsed with en-US, so they always use a dot. Width, prompt
            // width, height and sequence use Convert.ToInt32 with the current culture and throw on
            // non-numeric text.
            var ci = new System.Globalization.CultureInfo("en-US");

            SetOption(@"@DISABLE(", @"@D(", true, out m_DisableExpression);

            // A definition hidden through its 'H' format prefix gets the fixed expression '1=1',
            // without braces, and any @HIDE/@H option is ignored. Otherwise the braced option text
            // becomes the expression.
            if (Hidden)
            {
                m_HideExpression = "1=1";
            }
            else
            {
                SetOption(@"@HIDE(", @"@H(", true, out m_HideExpression);
            }

            SetOption("@UPPER(", "@U(", true, out m_UpperCaseExpression);

            // @RL and @RH set the bounds but not HasValueRange, which MakeSource requires before
            // writing them.
            if (SetOption(@"@RANGE LOW(", @"@RL(", false, out tmpDef))
            {
                m_ValueRangeMin = Convert.ToDecimal(tmpDef, ci);
            }

            if (SetOption(@"@RANGE HIGH(", @"@RH(", false, out tmpDef))
            {
                m_ValueRangeMax = Convert.ToDecimal(tmpDef, ci);
            }

            // Without @STEP or @S, the step defaults to 1.
            if (SetOption(@"@STEP(", @"@S(", false, out tmpDef))
            {
                m_ValueStep = Convert.ToDecimal(tmpDef, ci);
            }
            else
            {
                m_ValueStep = 1;
            }

            // Options parsed with isExpr true come back wrapped in '{ }' unless empty; CONDMSG,
            // MSG and TIP stay plain text.
            SetOption(@"@COND(", "", true, out m_ValidationExpression);
            SetOption(@"@CONDMSG(", "", false, out m_ValidationErrorMessage);

            if (SetOption(@"@WIDTH(", @"@W(", false, out tmpDef))
            {
                m_Width = Convert.ToInt32(tmpDef);
            }

            if (SetOption(@"@PROMPTWIDTH(", @"@PW(", false, out tmpDef))
            {
                m_PromptWidth = Convert.ToInt32(tmpDef);
            }

            if (SetOption(@"@HEIGHT(", "", false, out tmpDef))
            {
                m_Height = Convert.ToInt32(tmpDef);
            }

            if (SetOption(@"@SEQ(", "", false, out tmpDef))
            {
                m_Seq = Convert.ToInt32(tmpDef);
            }

            SetOption(@"@MSG(", @"@M(", false, out m_Msg);
            SetOption(@"@TIP(", @"@T(", false, out m_Tip);

            // An '=MSG' in either option copies the other one, going through the setters so
            // PropertyChanged fires. Tip is resolved first, so when both hold '=MSG', both stay
            // '=MSG'.
            if (!string.IsNullOrEmpty(Tip) && Tip.ToUpper() == @"=MSG")
            {
                Tip = Msg;
            }

            if (!string.IsNullOrEmpty(Msg) && Msg.ToUpper() == @"=MSG")
            {
                Msg = Tip;
            }
        }

        // Sets single option of the parameter
        [Localizable(false)]
        private bool SetOption(string opt1, string opt2, bool isExpr, out string retVal)
        {
            // Looks for the long form first, and for the short form only if the long form is
            // absent; an empty opt2 disables the short form. From just after the '(', it counts
            // parentheses from depth 1, ignoring those inside single quotes, and returns the text
            // before the matching ')'. With '@H(' in ' @H(a=(1))' it returns 'a=(1)', braced to
            // '{a=(1)}' when isExpr. An unclosed option returns false with retVal null.
            var pos = m_ControlOptions.IndexOf(opt1);

            if (pos >= 0)
            {
                var len = opt1.Length;
                var braceCnt = 1;
                var quotesCnt = 0;

                for (int t = pos + len; t < m_ControlOptions.Length; t++)
                {
                    var c = Convert.ToString(m_ControlOptions[t]);

                    if (c == @"'")
                    {
                        quotesCnt = 1 - quotesCnt;
                    }

                    if (quotesCnt != 1 && quotesCnt == 0)
                    {
                        if (c == @"(")
                        {
                            braceCnt++;
                        }

                        if (c == @")")
                        {
                            braceCnt--;
                        }

                        if (braceCnt == 0)
                        {
                            retVal = m_ControlOptions.Substring(pos + len, t - pos - len);

                            if (isExpr && retVal != string.Empty)
                            {
                                retVal = @"{" + retVal + @"}";
                            }

                            return true;
                        }
                    }
                }
            }
            else if (opt2.Length > 0)
            {
                pos = m_ControlOptions.IndexOf(opt2);

                if (pos >= 0)
                {
                    var len = opt2.Length;
                    var braceCnt = 1;
                    var quotesCnt = 0;

                    for (int t = pos + len; t < m_ControlOptions.Length; t++)
                    {
                        var c = Convert.ToString(m_ControlOptions[t]);

                        if (c == @"'")
                        {
                            quotesCnt = 1 - quotesCnt;
                        }

                        if (quotesCnt != 1 && quotesCnt == 0)
                        {
                            if (c == @"(")
                            {
                                braceCnt++;
                            }

                            if (c == @")")
                            {
                                braceCnt--;
                            }

                            if (braceCnt == 0)
                            {
                                retVal = m_ControlOptions.Substring(pos + len, t - pos - len);

                                if (isExpr && retVal != string.Empty)
                                {
                                    retVal = @"{" + retVal + @"}";
                                }

                                return true;
                            }
                        }
                    }
                }
            }

            // Failure
            retVal = null;
            return false;
        }

        #endregion Private methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged([Localizable(false)] string aName)
        {
            // Raises only when there are subscribers. With an invoker from the handler, the raise
            // is wrapped in a delegate and handed to it, so the handler decides where and when it
            // runs. Without one, subscribers are called synchronously.
            if (this.PropertyChanged != null)
            {
                if (this.PropertyChangedInvoker != null)
                {
                    this.PropertyChangedInvoker(() => this.PropertyChanged(this, new PropertyChangedEventArgs(aName)));
                }
                else
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(aName));
                }
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The factory builds a parameter from the same Source, variables and IDs, and every
            // backing field below then overwrites what that instance holds, so edited values and
            // flags carry over. m_ComplexValue is rebuilt from this Id and Code. m_lookupData is
            // shared between the two, and m_Options, m_DropItems and m_HasValueRange are not
            // copied.
            var clone = _dynamicLanguageFactory.CreateDynamicParameter(Source, this.DynamicVariables, this.CheckedIDs);
            clone.m_Definition = this.m_Definition;
            clone.m_ControlOptions = this.m_ControlOptions;
            clone.m_Name = this.m_Name;
            clone.m_OrgName = this.m_OrgName;
            clone.m_Prompt = this.m_Prompt;
            clone.m_ValueType = this.m_ValueType;
            clone.m_Value = this.m_Value;
            clone.m_DateTimeValue = this.m_DateTimeValue;
            clone.m_BooleanValue = this.m_BooleanValue;
            clone.m_ComplexValue = new ComplexValue(this.ComplexValueID, this.ComplexValueCode);
            clone.m_ValueExpression = this.m_ValueExpression;
            clone.m_ValueExpressionContainsParametersCalls = this.m_ValueExpressionContainsParametersCalls;
            clone.m_ValueSetByInheritance = this.m_ValueSetByInheritance;
            clone.m_EvaluateOrder = this.m_EvaluateOrder;
            clone.m_ValueReadFromRegistry = this.m_ValueReadFromRegistry;
            clone.m_ValueReadFromRegistrySet = this.m_ValueReadFromRegistrySet;
            clone.m_ValidationExpression = this.m_ValidationExpression;
            clone.m_ValidationResult = this.m_ValidationResult;
            clone.m_ValidationErrorMessage = this.m_ValidationErrorMessage;
            clone.m_CanBeNegative = this.m_CanBeNegative;
            clone.m_Size = this.m_Size;
            clone.m_DecimalPrecision = this.m_DecimalPrecision;
            clone.m_lookupData = this.m_lookupData;
            clone.m_SQLQuery = this.m_SQLQuery;
            clone.m_FileDirDialogMode = this.m_FileDirDialogMode;
            clone.m_FileDirFilters = this.m_FileDirFilters;
            clone.m_FileDirDefaultFilter = this.m_FileDirDefaultFilter;
            clone.m_Format = this.m_Format;
            clone.m_FormatExpression = this.m_FormatExpression;
            clone.m_PrintoutModifiers = this.m_PrintoutModifiers;
            clone.m_ControlType = this.m_ControlType;
            clone.m_Hidden = this.m_Hidden;
            clone.m_HideExpression = this.m_HideExpression;
            clone.m_Disabled = this.m_Disabled;
            clone.m_DisableExpression = this.m_DisableExpression;
            clone.m_UpperCase = this.m_UpperCase;
            clone.m_UpperCaseExpression = this.m_UpperCaseExpression;
            clone.m_ValueRangeMin = this.m_ValueRangeMin;
            clone.m_ValueRangeMax = this.m_ValueRangeMax;
            clone.m_ValueStep = this.m_ValueStep;
            clone.m_Width = this.m_Width;
            clone.m_PromptWidth = this.m_PromptWidth;
            clone.m_Height = this.m_Height;
            clone.m_Seq = this.m_Seq;
            clone.m_Msg = this.m_Msg;
            clone.m_Tip = this.m_Tip;

            return clone;
        }

        #endregion
    }
}
