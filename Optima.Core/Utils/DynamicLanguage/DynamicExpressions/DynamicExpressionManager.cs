/*
 * Turns an expression text into a final string or a boolean by resolving the parameter syntax
 * embedded in it: "@PAR … PAR@" declarations, "?@ … @?" or "?@NAME:value" definitions, "??NAME"
 * calls and "{…}" groups that a DynamicExpression evaluates. The lazily built dynamicParameters
 * dictionary is parsed from the current working text through the factory. A Compute call strips
 * declarations, substitutes calls and definitions, evaluates the innermost brace groups first, and
 * finally unescapes "\{" and "\}". The instance shares temporarySource, the parameter cache,
 * dynamicVariables (refreshed from the ooti object), checkedIDs and lastError across calls. Source
 * must therefore be set before DynamicParameters is first read, and Compute() replaces the working
 * text with its result.
 */
using DateHelpers;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using StringHelpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;

namespace Optima.Utils.DynamicLanguage.DynamicExpressions
{
    /// <summary>
    /// Every constructor shown is internal, so instances are built inside this assembly, normally
    /// through the dynamic language factory whose reference each constructor stores.
    /// </summary>
    public class DynamicExpressionManager
    {
        /// <summary>
        /// Working copy of the expression. Compute(), ComputeForFileName() and ComputeBool()
        /// overwrite it with their result, so after such a call Source returns processed text,
        /// while sourceOrg keeps the text last given to a constructor or to SourceOrg.
        /// </summary>
        private string temporarySource;
        private string sourceOrg;
        /// <summary>
        /// Can stay null when no constructor or setter supplies it. SetMultipleDynamicVariables
        /// creates it when an ooti object is present, and the Compute overloads that take variables
        /// replace it for later calls too.
        /// </summary>
        private IDictionary<string, DynamicVariable> dynamicVariables;
        private IOptimaObjectTypeInfoForDynamicLanguage ooti;
        /// <summary>
        /// Null means "not parsed yet": the next read of DynamicParameters parses the declarations
        /// in temporarySource. Setting Source or SourceOrg resets it to null so a new text gets its
        /// own parameters.
        /// </summary>
        private IDictionary<string, DynamicParameter> dynamicParameters;
        /// <summary>
        /// Row IDs that "{Zaznaczenia(…)}" groups expand into an IN list in
        /// RecomputeNestedExpressions. It is also handed to every DynamicParameter the factory
        /// creates.
        /// </summary>
        private IList<int> checkedIDs;
        /// <summary>
        /// Upper-cased names of the variables derived from the ooti object. They are used to delete
        /// those variables when ooti becomes null. LoadRequiredDynamicVariablesList appends to it,
        /// so callers load it only while it is empty.
        /// </summary>
        private IList<string> listOfOOTI;
        /// <summary>
        /// Message of the last failure: an evaluation exception in RecomputeNestedExpressions, an
        /// unbalanced apostrophe found by FindOutsideTextRev, or whatever the helper writes through
        /// the ref argument. Only Compute(string), Compute() and ComputeForFileName() reset it.
        /// </summary>
        private string lastError;
        private readonly IDynamicLanguageFactory _dynamicLanguageFactory;

        public string LastError
        {
            get { return lastError; }
        }

        /// <summary>
        /// Leaves dynamicVariables, ooti, checkedIDs and the parameter cache null. Source or
        /// SourceOrg has to be set before parameters can be parsed.
        /// </summary>
        internal DynamicExpressionManager(IDynamicLanguageFactory dynamicLanguageFactory)
        {
            temporarySource = string.Empty;
            sourceOrg = string.Empty;
            listOfOOTI = new List<string>();
            lastError = string.Empty;
            _dynamicLanguageFactory = dynamicLanguageFactory;
        }

        internal DynamicExpressionManager(string source, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            temporarySource = string.Empty;
            sourceOrg = string.Empty;
            listOfOOTI = new List<string>();
            lastError = string.Empty;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            // A null source becomes an empty string, so the Substring and search calls used later
            // always get a string.
            if (string.IsNullOrEmpty(source))
                source = string.Empty;
            sourceOrg = source;
            temporarySource = sourceOrg;
        }

        internal DynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            temporarySource = string.Empty;
            sourceOrg = string.Empty;
            listOfOOTI = new List<string>();
            lastError = string.Empty;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            if (string.IsNullOrEmpty(source))
                source = string.Empty;
            sourceOrg = source;
            temporarySource = sourceOrg;
            this.dynamicVariables = dynamicVariables;
        }

        /// <summary>
        /// Builds the list of ooti variable names and then writes the ooti values into the given
        /// dictionary. Because only the reference is stored, the caller's dictionary receives those
        /// entries. A null dictionary is replaced by a new one when _ooti is not null.
        /// </summary>
        internal DynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IOptimaObjectTypeInfoForDynamicLanguage _ooti, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            temporarySource = string.Empty;
            sourceOrg = string.Empty;
            listOfOOTI = new List<string>();
            lastError = string.Empty;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            if (string.IsNullOrEmpty(source))
                source = string.Empty;
            sourceOrg = source;
            temporarySource = sourceOrg;
            this.dynamicVariables = dynamicVariables;
            this.ooti = _ooti;
            LoadRequiredDynamicVariablesList();
            SetMultipleDynamicVariables();
        }

        internal DynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IList<int> checkedIDs, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            temporarySource = string.Empty;
            sourceOrg = string.Empty;
            listOfOOTI = new List<string>();
            lastError = string.Empty;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            if (string.IsNullOrEmpty(source))
                source = string.Empty;
            sourceOrg = source;
            temporarySource = sourceOrg;
            this.dynamicVariables = dynamicVariables;
            this.checkedIDs = checkedIDs;
        }

        /// <summary>
        /// Same as the previous constructor, but also keeps the checked IDs for "{Zaznaczenia(…)}"
        /// groups. The IDs are stored before SetMultipleDynamicVariables runs.
        /// </summary>
        internal DynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IOptimaObjectTypeInfoForDynamicLanguage _ooti, IList<int> checkedIDs, IDynamicLanguageFactory dynamicLanguageFactory)
        {
            temporarySource = string.Empty;
            sourceOrg = string.Empty;
            listOfOOTI = new List<string>();
            lastError = string.Empty;
            _dynamicLanguageFactory = dynamicLanguageFactory;
            if (string.IsNullOrEmpty(source))
                source = string.Empty;
            sourceOrg = source;
            temporarySource = sourceOrg;
            this.dynamicVariables = dynamicVariables;
            this.ooti = _ooti;
            this.checkedIDs = checkedIDs;
            LoadRequiredDynamicVariablesList();
            SetMultipleDynamicVariables();
        }  

        public string Source
        {
            get
            {
                return temporarySource;
            }
            // Setting Source drops the parsed parameters without touching sourceOrg. The next
            // DynamicParameters read then parses declarations from the new text.
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = string.Empty;
                temporarySource = value;
                if (dynamicParameters != null)
                {
                    dynamicParameters.Clear();
                    dynamicParameters = null;
                }
            }
        }

        public string SourceOrg
        {
            get
            {
                return sourceOrg;
            }
            // Replaces both the original and the working text and drops the parsed parameters, in
            // the same way the Source setter does.
            set
            {
                sourceOrg = value;
                temporarySource = sourceOrg;
                if (dynamicParameters != null)
                {
                    dynamicParameters.Clear();
                    dynamicParameters = null;
                }
            }
        }

        public IDictionary<string, DynamicVariable> DynamicVariables
        {
            get
            {
                return dynamicVariables;
            }
            set
            {
                dynamicVariables = value;
            }
        }

        public IOptimaObjectTypeInfoForDynamicLanguage OOTI
        {
            get
            {
                return ooti;
            }
            // The name list is loaded only while it is empty, so repeated assignments do not
            // append duplicates. Every assignment rewrites the ooti variables, and assigning null
            // removes all listed names from dynamicVariables.
            set
            {
                ooti = value;
                if (listOfOOTI == null || listOfOOTI.Count == 0)
                    LoadRequiredDynamicVariablesList();
                SetMultipleDynamicVariables();
            }
        }

        /// <summary>
        /// Parses on first access and returns the cached dictionary afterwards. Read it only after
        /// Source is set, because parsing uses the working text at the moment of the read.
        /// </summary>
        public IDictionary<string, DynamicParameter> DynamicParameters
        {
            get
            {
                if (dynamicParameters == null)
                    CreateDynamicParameters();
                return dynamicParameters;
            }
        }

        public IList<int> CheckedIDs
        {
            get
            {
                return checkedIDs;
            }
            set
            {
                checkedIDs = value;
            }
        }

        /// <summary>
        /// Ustawia wartości parametrów dynamicznych w obecnym cyklu komputacji.
        /// </summary>
        /// <param name="dynamicParameters"></param>
        public void SetDynamicParametersValues(IDictionary<string, DynamicParameter> dynamicParameters)
        {
            // The property call builds the cache from Source first, so a text without declarations
            // copies nothing. Only keys already declared are updated, and incoming parameters with
            // other names are ignored. The loop variable iterates the argument, while the lookup
            // uses the field of the same name.
            if (this.DynamicParameters.Count > 0)
            {
                foreach (KeyValuePair<string, DynamicParameter> item in dynamicParameters)
                {
                    DynamicParameter localDynamicParameter;
                    if (this.dynamicParameters.TryGetValue(item.Key, out localDynamicParameter))
                    {
                        // Only the five value fields are copied, so the local parameter keeps its
                        // own Format, control type and validation, hide, disable and case
                        // expressions.
                        localDynamicParameter.BooleanValue = item.Value.BooleanValue;
                        localDynamicParameter.Value = item.Value.Value;
                        localDynamicParameter.DateTimeValue = item.Value.DateTimeValue;
                        localDynamicParameter.ComplexValueID = item.Value.ComplexValueID;
                        localDynamicParameter.ComplexValueCode = item.Value.ComplexValueCode;
                    }
                }
            }
        }

        /// <summary>
        /// Uzupełnia dynamiczne parametry komputacyjne o nowe parametry.
        /// Do przypadków aplikacji w których lista parametrów tworzona jest w kodzie, a nie tylko
        /// na podstawie wyrażenia komputacyjnego.
        /// </summary>
        public void AddDynamicParameters(IDictionary<string, DynamicParameter> dynamicParameters)
        {
            foreach (KeyValuePair<string, DynamicParameter> item in dynamicParameters)
            {
                DynamicParameter localDynamicParameter;
                // The lookup goes through the DynamicParameters property, so the dictionary is
                // created from Source when needed before the field is written.
                if (!this.DynamicParameters.TryGetValue(item.Key, out localDynamicParameter))
                {
                    // New parameters are added by reference, so later recomputation changes the
                    // caller's objects as well. A parameter with an existing key keeps the local
                    // object.
                    this.dynamicParameters.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Works only on the given text and arguments; temporarySource and lastError are not
        /// touched. Calls are substituted before the nested pass so that brace groups see values
        /// instead of "??" references. Unescaping runs last so the braces it produces are never
        /// evaluated.
        /// </summary>
        public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IList<int> checkedIDs)
        {
            if (string.IsNullOrEmpty(src))
                src = string.Empty;
            string retStr = src;
            retStr = SkipRemovalOfLastDynamicParameterDefinition(retStr);
            retStr = ApplyDynamicParameters(retStr, dynamicParameters, checkedIDs);
            retStr = RecomputeNestedExpressions(retStr, dynamicParameters, checkedIDs, false, false);
            retStr = ReplaceCurlyBrackets(retStr);
            return retStr;
        }

        /// <summary>
        /// Identical to the previous overload except that the given variables also become this
        /// instance's DynamicVariables for every later call.
        /// </summary>
        public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IDictionary<string, DynamicVariable> dynamicVariables, IList<int> checkedIDs)
        {
            this.DynamicVariables = dynamicVariables;
            if (string.IsNullOrEmpty(src))
                src = string.Empty;
            string retStr = src;
            retStr = SkipRemovalOfLastDynamicParameterDefinition(retStr);
            retStr = ApplyDynamicParameters(retStr, dynamicParameters, checkedIDs);
            retStr = RecomputeNestedExpressions(retStr, dynamicParameters, checkedIDs, false, false);
            retStr = ReplaceCurlyBrackets(retStr);
            return retStr;
        }

        public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IDictionary<string, DynamicVariable> dynamicVariables, IOptimaObjectTypeInfoForDynamicLanguage _ooti, IList<int> checkedIDs)
        {
            this.DynamicVariables = dynamicVariables;
            // Setting OOTI loads the name list when it is empty and writes the ooti values into
            // the dictionary just assigned, so the evaluator sees them as variables.
            this.OOTI = _ooti;
            if (listOfOOTI == null || listOfOOTI.Count == 0)
                LoadRequiredDynamicVariablesList();
            SetMultipleDynamicVariables();
            if (string.IsNullOrEmpty(src))
                src = string.Empty;
            string retStr = src;
            retStr = SkipRemovalOfLastDynamicParameterDefinition(retStr);
            retStr = ApplyDynamicParameters(retStr, dynamicParameters, checkedIDs);
            retStr = RecomputeNestedExpressions(retStr, dynamicParameters, checkedIDs, false, false);
            retStr = ReplaceCurlyBrackets(retStr);
            return retStr;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1307:Specify StringComparison for clarity", MessageId = "System.String.IndexOf(System.String,System.Int32)"), System.ComponentModel.Localizable(false)]
        public string ComputeHtmlString(string srcHtml)
        {
            if (string.IsNullOrEmpty(srcHtml))
                return string.Empty;
            StringBuilder retHtml = new StringBuilder();
            StringBuilder expression = new StringBuilder();
            StringBuilder htmlTag = new StringBuilder();
            StringBuilder tagContents = new StringBuilder();

            // Brace depth inside the expression being collected. The expression ends when the
            // depth returns to 0, so nested groups such as "{a{b}}" stay in one expression.
            int curlyBracketsState = 0;
            int itemState = 0; // 0 - zwykly tekst, 1 - tag HTML, 2 - podstawienie zmiennej,
            // 3 - tag HTML wystepujacy w ramach podstawienia zmiennej
            char r; // rozpoznany znak w HTML-u

            for (int i = 0; i < srcHtml.Length; i++)
            {
                r = srcHtml[i];
                if (itemState == 0)
                {
                    // aktualnie mamy tekst - rozpoznajemy znaki zmieniajace item state
                    if (r == '<')
                        itemState = 1;
                    if (r == '{')
                    {
                        curlyBracketsState++;
                        itemState = 2;
                        expression.Append(r);
                        continue;
                    }
                    // jesli wciaz zostajemy w stanie 0, lub przechodzimy do stanu 1
                    // to przepisujemy biezacy znak do wyniku
                    retHtml.Append(r);
                }
                else if (itemState == 1) // stan tagu HTML
                {
                    if (r == '>')
                        itemState = 0;
                    // jesli wciaz zostajemy w stanie 1, lub wracamy do stanu 0
                    // to przepisujemy biezacy znak do wyniku
                    retHtml.Append(r);
                }
                else if (itemState == 2)
                {
                    if (r == '<')
                    {
                        itemState = 3;
                        tagContents.Append(r); // do ewentualnego przepisania do formuly
                        // htmlTag holds only the current tag for the span/p test, while
                        // tagContents collects every tag met inside the expression so they can be
                        // written out before the computed value.
                        htmlTag = new StringBuilder(); // do obslugi HTML zwiazanego z formula
                        htmlTag.Append(r);
                        continue;
                    }
                    else if (r == '{')
                        curlyBracketsState++;
                    else if (r == '}')
                        curlyBracketsState--;
                    expression.Append(r);
                    if (curlyBracketsState == 0)
                    {
                        // wylaczylismy stan klamrowy
                        string expr = expression.ToString();
                        // Editors encode markup inside expressions, so entities are decoded before
                        // evaluation. &amp; is decoded last so that "&amp;lt;" becomes "&lt;" and
                        // is not decoded a second time.
                        expr = expr.Replace("&lt;br&gt;", " "); // dodane z powodu Excel-a, ktory z \n zrobil <br>
                        expr = expr.Replace("&lt;br/&gt;", " "); // dodane z powodu Excel-a, ktory z \n zrobil <br/>
                        expr = expr.Replace("&gt;", ">"); // dodane z powodu Excel-a, itp
                        expr = expr.Replace("&lt;", "<");
                        expr = expr.Replace("&#39;", "'");
                        expr = expr.Replace("&lsquo;", "'");
                        expr = expr.Replace("&nbsp;", " ");
                        expr = expr.Replace("&amp;", "&");
                        // Literal break tags are replaced after the entity decoding, so both
                        // encoded and raw breaks turn into spaces.
                        expr = expr.Replace("<br>", " ");
                        expr = expr.Replace("<br/>", " ");
                        expression.Clear();
                        string exprVal = "";
                        try
                        {
                            // The whole group, braces included, goes through the five-argument
                            // Compute, so RecomputeNestedExpressions evaluates it with this
                            // instance's parameters, variables, ooti object and checked IDs. Any
                            // exception leaves exprVal empty, and the collected tags are still
                            // written out.
                            exprVal = Compute(expr, DynamicParameters, DynamicVariables, OOTI, CheckedIDs);
                            exprVal = exprVal.Replace(System.Environment.NewLine, "<br>");
                        }
                        catch { }
                        retHtml.Append(tagContents);
                        tagContents.Clear();
                        retHtml.Append(exprVal);
                        itemState = 0;
                    }
                }
                else if (itemState == 3) // tag HTML w ramach podstawienia zmiennej
                {
                    tagContents.Append(r);
                    htmlTag.Append(r);
                    if (r == '>')
                    {
                        itemState = 2;
                        // The tag is lower-cased and trimmed before the test, so "<P>" and "<SPAN
                        // class=x>" also count.
                        string htmlST = htmlTag.ToString().ToLower().Trim();
                        if (htmlST.Contains("<span>") || htmlST.Contains("</span>") || htmlST.Contains("<p>") ||
                            htmlST.Contains("</p>") || htmlST.Contains("<p ") || htmlST.Contains("<span "))
                        {
                            // Adds a space where a paragraph or span boundary fell inside the
                            // expression, so the words on either side do not join into one token.
                            expression.Append(" ");
                        }
                    }
                }
            }
            return retHtml.ToString();
        }

        /// <summary>
        /// Resets lastError and uses this instance's parameters (parsed from Source) and
        /// CheckedIDs. The result is returned and temporarySource is left as it was.
        /// </summary>
        public string Compute(string src)
        {
            this.lastError = String.Empty;
            string retStr = src;
            retStr = SkipRemovalOfLastDynamicParameterDefinition(retStr);
            retStr = ApplyDynamicParameters(retStr, DynamicParameters, CheckedIDs);
            retStr = RecomputeNestedExpressions(retStr, DynamicParameters, CheckedIDs, false, false);
            retStr = ReplaceCurlyBrackets(retStr);
            return retStr;
        }

        public string Compute()
        {
            this.lastError = String.Empty;
            // The cache is built from the working text before its declarations are removed below.
            // If it were built later, the declarations would already be gone and no parameters
            // would be found.
            if (this.dynamicParameters == null)
                CreateDynamicParameters();
            this.temporarySource = SkipRemovalOfLastDynamicParameterDefinition(this.temporarySource);
            // This uses the field, which is created above from Source before its declarations
            // are removed.
            this.temporarySource = ApplyDynamicParameters(this.temporarySource, this.dynamicParameters, this.checkedIDs);
            // Each step writes back into temporarySource, so a second Compute() works on text that
            // is already computed. Set Source again to start from the original text.
            this.temporarySource = RecomputeNestedExpressions(this.temporarySource, this.dynamicParameters, this.checkedIDs, false, false);
            this.temporarySource = ReplaceCurlyBrackets(this.temporarySource);
            return this.temporarySource;
        }

        public string ComputeForFileName()
        {
            this.lastError = String.Empty;
            // Runs only the brace pass, in file-name mode. No "??" substitution and no "\{"
            // unescaping take place, and groups the evaluator cannot compute are put back as
            // "{text}" instead of being replaced. The field is passed as is, so parameters are not
            // parsed here.
            this.temporarySource = RecomputeNestedExpressions(temporarySource, dynamicParameters, checkedIDs, false, true);
            return this.temporarySource;
        }

        /// <summary>
        /// Declarations are not stripped. Calls are substituted, and ComputeBoolInternal then
        /// evaluates brace groups in the mode that quotes text-typed "{NAME}" values before the
        /// whole string is evaluated as a condition.
        /// </summary>
        public bool ComputeBool(string src, IDictionary<string, DynamicParameter> dynamicParameters)
        {
            if (string.IsNullOrEmpty(src))
                src = string.Empty;
            string retStr = src;
            retStr = ApplyDynamicParameters(retStr, dynamicParameters, checkedIDs);
            return ComputeBoolInternal(retStr, dynamicParameters);
        }

        public bool ComputeBool(string src)
        {
            if (string.IsNullOrEmpty(src))
                src = string.Empty;
            string retStr = src;
            // Uses this instance's parsed parameters but an explicit text. The working text is not
            // changed.
            retStr = ApplyDynamicParameters(retStr, this.DynamicParameters, checkedIDs);
            return ComputeBoolInternal(retStr, this.DynamicParameters);
        }

        public bool ComputeBool()
        {
            // The substituted text replaces temporarySource before the condition is evaluated.
            temporarySource = ApplyDynamicParameters(temporarySource, this.DynamicParameters, checkedIDs);
            return ComputeBoolInternal(temporarySource, this.DynamicParameters);
        }

        public string ComputeExpressionsOnly(string src, IDictionary<string, DynamicParameter> dynamicParameters, IList<int> checkedIDs)
        {
            if (string.IsNullOrEmpty(src))
                src = string.Empty;
            string retStr = src;
            retStr = ApplyDynamicParameters(retStr, dynamicParameters, checkedIDs);
            retStr = RecomputeNestedExpressions(retStr, dynamicParameters, checkedIDs, false, false);
            return retStr;
        }

        public void RecomputeDynamicParameters(
            bool inheriteValue,
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "_area"), System.ComponentModel.Localizable(false)] string _area,
            bool _std,
            bool _collection,
            int _id)
        {
            // Normal area: registry values are read with area, std, collection and id, and the
            // filter-area names are left empty.
            _RecomputeDynamicParameters(inheriteValue, false, _area, _std, _collection, _id, string.Empty, string.Empty, String.Empty);
        }

        public void RecomputeDynamicParametersWithinFilterArea(
            bool inheriteValue,
            bool _std,
            string _procName,
            string _listName,
            string _filterName)
        {
            // Filter area: the registry is read through the procedure, list and filter names
            // instead of area and id.
            _RecomputeDynamicParameters(inheriteValue, true, string.Empty, _std, false, 0, _procName, _listName, _filterName);
        }

        private void _RecomputeDynamicParameters(
            bool inheriteValue,
            bool filterArea,
            String _area,
            bool _std,
            bool _collection,
            int _id,
            String _procName,
            String _listName,
            String _filterName)
        {
            // For each parsed parameter a value is taken from the first source that supplies one:
            // a dynamic variable of the same name, the registry, or its own ValueExpression. All
            // of this applies only when inheriteValue is true. The conditional properties and
            // Format are then evaluated for every parameter either way.
            var enumerator = this.DynamicParameters.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DynamicParameter _param = enumerator.Current.Value;
                bool setValue = false;
                //jeśli parametr powinien odziedziczyć wartość z zewnątrz wyrażenia, to czynimy to.
                if (inheriteValue)
                {
                    if (!setValue && this.dynamicVariables != null)
                    {
                        if (this.dynamicVariables.ContainsKey(_param.Name))
                        {
                            DynamicVariable _localDynamicVariable;
                            if (this.dynamicVariables.TryGetValue(_param.Name, out _localDynamicVariable))
                            {
                                // The variable's value, date and complex fields are copied through
                                // DynVar2DynPar. The registry and ValueExpression steps below are
                                // then skipped through setValue.
                                DynVar2DynPar(_localDynamicVariable, _param);

                                _param.ValueSetByInheritance = true;
                                setValue = true;
                            }
                        }
                    }
                    // The registry read runs only when no variable supplied the value. Whether it
                    // found anything is reported by ValueReadFromRegistrySet, which the next step
                    // checks.
                    if (!setValue && _param.ValueReadFromRegistry)
                    {
                        if (filterArea) //przekazuje dodatkowe parametry potrzebne w przypadku
                            //odczytu parametrów zapisanych w obszarze 'filtry' karty listy
                        {
                            _param.ReadValueFromRegistryFiltersArea(_std, _procName, _listName, _filterName);
                        }
                        else
                        {
                            _param.ReadValueFromRegistry(_area, _std, _collection, _id);
                        }
                    }
                    if (!setValue && !_param.ValueReadFromRegistrySet && _param.ValueExpressionContainsParametersCalls)
                    {
                        // The value expression sees the values the other parameters hold at this
                        // point of the loop, so a parameter visited later may still carry its old
                        // value.
                        _param.Value = this.Compute(_param.ValueExpression, DynamicParameters, CheckedIDs);
                        if (
                            _param.ValueType == DynamicParameterValueType.Date ||
                            _param.ValueType == DynamicParameterValueType.Time ||
                            _param.ValueType == DynamicParameterValueType.DateTime)
                        {
                            // Date-typed parameters also get DateTimeValue by evaluating the
                            // computed text inside "Cla2DateTime(…)". A result that
                            // Convert.ToDateTime cannot convert raises an exception out of this
                            // method.
                            DynamicExpression _dynamicExpression = _dynamicLanguageFactory.CreateDynamicExpression();
                            _dynamicExpression.DynamicVariables = dynamicVariables;
                            _param.DateTimeValue =
                                Convert.ToDateTime(_dynamicExpression.Evaluate("Cla2DateTime(" + _param.Value + ")", dynamicVariables, false));
                        }
                    }
                }
                // Each flag is a separate ComputeBool over the expression, with the current
                // parameter values substituted first.
                if (_param.ValidationExpression != null)
                {
                    _param.ValidationResult = ComputeBool(_param.ValidationExpression, DynamicParameters);
                }
                if (_param.HideExpression != null)
                {
                    _param.Hidden = ComputeBool(_param.HideExpression, DynamicParameters);
                }
                if (_param.DisableExpression != null)
                {
                    _param.Disabled = ComputeBool(_param.DisableExpression, DynamicParameters);
                }
                if (_param.UpperCaseExpression != null)
                {
                    _param.UpperCase = ComputeBool(_param.UpperCaseExpression, DynamicParameters);
                }
                if (_param.FormatExpression != null)
                {
                    _param.Format = ComputeExpressionsOnly(_param.FormatExpression, DynamicParameters, checkedIDs);
                }
                else
                {
                    // Without a FormatExpression the stored Format itself goes through
                    // substitution and brace evaluation, and the result replaces it.
                    _param.Format = ComputeExpressionsOnly(_param.Format, DynamicParameters, checkedIDs);
                }
            }
        }
        /// <summary>
        /// Copies a variable into a parameter while converting between their types. A Date variable
        /// feeding a numeric parameter becomes a day number. A non-date variable's value is also
        /// tried as an integer day number for DateTimeValue, and a failure leaves the old date in
        /// place. Complex, Text and IntegerNumber variables fill the complex ID or code.
        /// </summary>
        public void DynVar2DynPar(DynamicVariable _dv, DynamicParameter _dp)
        {
            if (_dv.ValueType == DynamicVariableValueType.Date)
            {
                if (_dp.ValueType == DynamicParameterValueType.DecimalNumber ||
                    _dp.ValueType == DynamicParameterValueType.IntegerNumber)
                {
                    _dp.Value = DateTimeExtensions.ToDayNumber(
                        _dv.DateTimeValue);
                }
                else
                {
                    _dp.Value = _dv.Value;
                }
            }
            else
            {
                _dp.Value = _dv.Value;
            }

            _dp.BooleanValue = _dv.BooleanValue;
            if (_dv.ValueType == DynamicVariableValueType.Date)
            {
                _dp.DateTimeValue = _dv.DateTimeValue;
            }
            else
            {
                try
                {
                    _dp.DateTimeValue = DateTimeExtensions.ToDateTime(Convert.ToInt32(_dv.Value));
                }
                catch { }
            }
            if (_dv.ValueType == DynamicVariableValueType.Complex)
            {
                _dp.ComplexValueID = _dv.ComplexValueID;
                _dp.ComplexValueCode = _dv.ComplexValueCode;
            }
            else if (_dv.ValueType == DynamicVariableValueType.Text)
            {
                _dp.ComplexValueCode = _dv.Value != null ? Convert.ToString(_dv.Value) : string.Empty;
            }
            else if (_dv.ValueType == DynamicVariableValueType.IntegerNumber)
            {
                try
                {
                    _dp.ComplexValueID = _dv.Value != null ? Convert.ToInt32(_dv.Value) : 0;
                }
                catch { }
            }
            // Text variables feeding Date or DateTime parameters are parsed by hand as "Y-M-D" or
            // "Y-M-D h:m:s[.f]". Every parse failure is swallowed, leaving the date set so far.
            if (_dp.ValueType == DynamicParameterValueType.Date ||
                _dp.ValueType == DynamicParameterValueType.DateTime)
            {
                if (_dv.ValueType == DynamicVariableValueType.Text)
                {
                    try
                    {
                        string textValue = Convert.ToString(_dv.Value);
                        // Only text at least as long as the 16-character literal is tried as date
                        // plus time. The date part before the first space is split on '-' and the
                        // time part on ':'.
                        if (textValue.Length >= "2013-9-1 7:3:5.4".Length)
                        {
                            int index1 = textValue.IndexOf(" ");

                            if (index1 >= 0)
                            {
                                string[] datees = StringExtensions.Sub(textValue, 0, index1).Split('-');
                                int index2 = textValue.IndexOf(":", index1);
                                if (index2 >= 0)
                                {
                                    int index3 = textValue.IndexOf(".", index2);
                                    int tlen = textValue.Length;
                                    if (index3 >= 0 || index2 + 1 < textValue.Length)
                                    {
                                        string[] times;
                                        if (index3 >= 0)
                                            times = StringExtensions.Sub(textValue, index1 + 1, index3 - index1 - 1).Split(':');
                                        else
                                            times = StringExtensions.Sub(textValue, index1 + 1, tlen - index1 - 1).Split(':');
                                        int YEAR = Convert.ToInt32(datees[0]);
                                        int MONTH = Convert.ToInt32(datees[1]);
                                        int DAY = Convert.ToInt32(datees[2]);
                                        int HOUR = Convert.ToInt32(times[0]);
                                        int MINUTE = Convert.ToInt32(times[1]);
                                        int SECOND = Convert.ToInt32(times[2]);
                                        int MILISECOND = 0;
                                        // The digits after '.' are read as a plain integer count
                                        // of milliseconds, so ".5" gives 5 and ".500" gives 500.
                                        if (index3 >= 0)
                                            MILISECOND = Convert.ToInt32(StringExtensions.Sub(textValue, index3 + 1));
                                        _dp.DateTimeValue = new DateTime(YEAR, MONTH, DAY,
                                            HOUR, MINUTE, SECOND, MILISECOND);
                                    }
                                }
                            }
                        }
                        // Also runs for full timestamps. There the '-' split leaves the time
                        // inside the day field, so Convert.ToInt32 throws, the exception is
                        // caught, and the date-time from the block above remains. "2024-3-5" alone
                        // gives new DateTime(2024, 3, 5).
                        if (textValue.Length >= "2013-9-1".Length)
                        {
                            string[] datees = textValue.Split('-');
                            int YEAR = Convert.ToInt32(datees[0]);
                            int MONTH = Convert.ToInt32(datees[1]);
                            int DAY = Convert.ToInt32(datees[2]);
                            _dp.DateTimeValue = new DateTime(YEAR, MONTH, DAY);
                        }
                    }
                    catch { }
                }
            }
            // The parameter is flagged as inherited even when none of the date conversions
            // succeeded.
            _dp.ValueSetByInheritance = true;
        }

        /// <summary>
        /// Metoda znajduje indeks ostatniego znaku w ciągu znaków (przekazanym w src), próba pójścia dalej niż jest to możliwe nie generuje wyjątku.
        /// Parametr startFrom określa od którego momentu indeks ma być szukany.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="startFrom"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "findIn"), System.ComponentModel.Localizable(false)]
        public int FindDynamicParameterEOV(string findIn, int startFrom)
        {
            // Returns the index of the last character of a value that starts at startFrom. This is
            // the character before the earliest terminator found outside apostrophe-quoted text,
            // or the last index of the string when no terminator is found.
            int charIndex;
            int maxMeanInstance = findIn.Length - 1;
            string[] knownCharacters = new string[] { " ", ")", "{", "}", "+", "-", "*", "\\", "/", "^",
                "=", ",", ";", "|", "<", ">", "\r", "\n" };
            foreach (string pattern in knownCharacters)
            {
                charIndex = FindOutsideText(pattern, findIn, startFrom);
                if (charIndex >= 0 && charIndex - 1 < maxMeanInstance)
                    maxMeanInstance = charIndex - 1;
            }
            // Ponieważ istnieje sposób odwołania się na bezpośrednio do parametru
            // (bez użycia odpowiednich znaczników, patrz DynamicParameter::ReadRegistryAreaKey)
            // możliwe jest że wyliczona maksymalna instancja wskazuje na nieistniejącą wiadomość.
            // W takich przypadkach wychodzimy poza pętlę.
            if (maxMeanInstance >= 0)
            {
                // When that character is a digit, the index moves back over the whole run of ASCII
                // digits. Otherwise it moves back over trailing separators: for "ABC% x" the space
                // at 4 gives 3 ('%'), and stepping past '%' gives 2. The result can reach -1.
                if (Char.IsDigit(findIn[maxMeanInstance]))
                {
                    while (maxMeanInstance >= 0)
                    {
                        if ('0' <= findIn[maxMeanInstance] && findIn[maxMeanInstance] <= '9')
                            maxMeanInstance--;
                        else
                            break;
                    }
                }
                else
                {
                    bool separatorFound = true;
                    while (separatorFound && maxMeanInstance >= 0)
                    {
                        char ch1 = findIn[maxMeanInstance];

                        switch (ch1.ToString())
                        {
                            case " ":
                            case "%":
                            case "*":
                            case "+":
                            case ",":
                            case "-":
                            case "/":
                            case ";":
                            case "<":
                            case ">":
                            case "\\":
                            case "^":
                            case "|":
                            case "}":
                                maxMeanInstance--;
                                break;
                            default:
                                separatorFound = false;
                                break;
                        }

                    }
                }
            }

            return maxMeanInstance;
        }

        /// <summary>
        /// Metoda wykonuje analogiczną czynność w przypadku FindDynamicParameterEOV,
        /// jednak nie identyfikuje załamienia wyrażenia w ramach zmiennej.
        /// I może znaleźć wystąpienie przy danym kryterium poszukiwania (jako parametr),
        /// znajdujące się dalej niż znaki podziału wyrażenia.
        /// </summary>
        /// <param name="noParStr"></param>
        /// <returns></returns>
        /// <seealso cref="FindDynamicParameterEOV"/>
        /// <seealso cref="FindOutsideText"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "str"), System.ComponentModel.Localizable(false)]
        private int FindOutsideText(String str, String inStr, Int32 startFrom)
        {
            // Apostrophe is the quote mark, so matches between apostrophes are skipped. lastError
            // is passed by reference so the helper can record a problem.
            return DynamicLanguageHelper.FindOutsideText(str, inStr, startFrom, "'", ref lastError);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "str"), System.ComponentModel.Localizable(false)]
        private int FindOutsideText(String str, String inStr, Int32 startFrom, String mark)
        {
            return DynamicLanguageHelper.FindOutsideText(str, inStr, startFrom, mark, ref lastError);
        }

        /// <summary>
        /// Metoda identyfikuje fragmenty stałe ograniczone przez symbole ' (apostrof) w przypadku
        /// znalezienia podanego wzorca str w szukanym ciągu.
        /// Przeszukiwanie idzie od końca - wstecz, aż do zadanej w parametrze startFrom pozycji.
        /// Jeśli ostatni apostrof nie jest domkniety, tj. jest ich do tej pory nieparzysta liczba, 
        /// ustawiany jest inter-message. Metoda służy do poszukiwania poprawnych miejsc podstawiania wyliczonych parametrów
        /// dynamicznych (patrz np. metoda 'ReadRegistryAreaKey' w 'DynamicParameter').
        /// </summary>
        /// <param name="str"></param>
        /// <param name="startFrom"></param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "findStr"), System.ComponentModel.Localizable(false)]
        public int FindOutsideTextRev(String findStr, String inStr, Int32 startFrom)
        {
            // Searches backward from startFrom for findStr outside apostrophe-quoted text, with
            // the quote state tracked from the right. When nothing matches, inStr.Length is
            // returned, not -1. For "a'{'{" with "{" and startFrom 4 the result is 4. With
            // startFrom 3 the '{' at 2 lies between apostrophes and is skipped, so the result is
            // 5.
            int MaxMeanInstance = inStr.Length;
            int i = startFrom;
            bool apostrophePresent = false;
            int len = inStr.Length;
            int searchStrLen = findStr.Length;
            // The start is clamped so that Substring(i, searchStrLen) never runs past the end of
            // the string.
            if (i > len - searchStrLen)
                i = len - searchStrLen;
            for (; i >= 0; i--)
            {
                if (inStr.Substring(i, 1) == "'")
                    apostrophePresent = !apostrophePresent;
                if (!apostrophePresent)
                {
                    if (inStr.Substring(i, searchStrLen) == findStr)
                    {
                        if (findStr == "{" || findStr == "}")
                        {
                            // A brace preceded by a backslash is an escaped literal and does not
                            // count as a match.
                            if (i == 0 || inStr.Substring(i - 1, 1) != @"\")
                            {
                                MaxMeanInstance = i;
                                break;
                            }
                        }
                        else
                        {
                            MaxMeanInstance = i;
                            break;
                        }
                    }
                }
            }
            // jesli z jakiegos powodu opuscilismy petle for by nie liczyc wszystkiego od nowa
            if (i > 0)
            {
                // After a match the remaining apostrophes down to index 1 are counted, so the
                // parity check below covers the rest of the text.
                for (; i > 0; i--)
                {
                    if (inStr.Substring(i, 1) == "'")
                        apostrophePresent = !apostrophePresent;
                }
            }
            // Only the first error is kept. An earlier message in lastError is not overwritten.
            if (apostrophePresent && lastError == String.Empty)
                lastError = DynamicLanguageResources.Brakujacy_apostrof;
            return MaxMeanInstance;
        }

        public string WstawZmienneTekstowe(string str)
        {
            string temp = str;
            IDictionary<string, string> zmienneTekstowe = new Dictionary<string, string>();
            int poz = 0, pozKoncaDeklaracji;
            #region Zczytanie wartości przypisań zmiennych tekstowych i zapisanie ich do zmienneTekstowe
            while (true)
            {
                int pozPoczatkuDeklaracji = DynamicLanguageHelper.FindOutsideText("@TXT ", temp, poz);
                if (pozPoczatkuDeklaracji < 0)
                    break;
                pozKoncaDeklaracji = DynamicLanguageHelper.FindOutsideText(" TXT@", temp, pozPoczatkuDeklaracji);
                if (pozKoncaDeklaracji < 0)
                    throw new ArgumentException(DynamicLanguageResources.Niepoprawna_deklaracja_zmiennej_tekstowej_brak_konca_deklaracji);
                int pozNazwyZmiennejTekstowej = DynamicLanguageHelper.FindOutsideText("^", temp, pozPoczatkuDeklaracji);
                if (pozNazwyZmiennejTekstowej < 0 || pozNazwyZmiennejTekstowej > pozKoncaDeklaracji)
                    throw new ArgumentException(DynamicLanguageResources.Niepoprawna_deklaracja_zmiennej_tekstowej_brak_poczatku_nazwy_zmiennej);
                pozNazwyZmiennejTekstowej++;
                int pozSeparatoraNazwyZmiennej = DynamicLanguageHelper.FindOutsideText("=", temp, pozNazwyZmiennejTekstowej);
                if (pozSeparatoraNazwyZmiennej < 0 || pozSeparatoraNazwyZmiennej > pozKoncaDeklaracji)
                    throw new ArgumentException(DynamicLanguageResources.Niepoprawna_deklaracja_zmiennej_tekstowej_brak_separatora_nazwy_zmiennej_od_jej_wartosci);
                int pozPoczatkuWartosci = pozSeparatoraNazwyZmiennej + 1;
                string nazwaZmiennej = temp.Substring(pozNazwyZmiennejTekstowej, pozSeparatoraNazwyZmiennej - pozNazwyZmiennejTekstowej).Trim().ToUpper();
                // The value runs from after '=' up to the space that starts " TXT@" and is not
                // trimmed. In "x @TXT ^A=1 TXT@ y" the name is "A" and the value is "1".
                string wartoscZmiennej = temp.Substring(pozPoczatkuWartosci, pozKoncaDeklaracji - pozPoczatkuWartosci);
                try
                {
                    // Add throws on a repeated name, and the exception is swallowed, so the first
                    // declaration of a name wins.
                    zmienneTekstowe.Add(nazwaZmiennej, wartoscZmiennej);
                }
                catch (Exception)
                {
                }
                poz = pozKoncaDeklaracji + 1;
            }
            #endregion
            // Without declarations the text is returned unchanged, and "^^" references are not
            // touched.
            if (zmienneTekstowe.Count == 0)
                return temp;
            #region Pozbycie się deklaracji zmiennych tekstowych (usunięcie bloków deklaratywnych)
            poz = 0;
            while (true)
            {
                int pozPoczatkuDeklaracji = DynamicLanguageHelper.FindOutsideText("@TXT ", temp, poz);
                if (pozPoczatkuDeklaracji < 0)
                    break;
                pozKoncaDeklaracji = DynamicLanguageHelper.FindOutsideText(" TXT@", temp, pozPoczatkuDeklaracji);
                if (pozKoncaDeklaracji < 0)
                    poz = pozPoczatkuDeklaracji + "@TXT ".Length;
                else
                {
                    pozKoncaDeklaracji += " TXT@".Length;
                    if (pozPoczatkuDeklaracji == 0)
                        temp = temp.Substring(pozKoncaDeklaracji);
                    else
                        temp = temp.Substring(0, pozPoczatkuDeklaracji - 1) + temp.Substring(pozKoncaDeklaracji);
                }
            }
            #endregion
            #region Wstawianie wartości wszystkich zmiennych tekstowych
            poz = 0;
            while (true)
            {
                int pozOdwolaniaDoZmiennejTekstowej = DynamicLanguageHelper.FindOutsideText("^^", temp, poz);
                if (pozOdwolaniaDoZmiennejTekstowej < 0)
                    break;
                pozOdwolaniaDoZmiennejTekstowej += 2;
                // The reference name runs up to the end index the helper returns and is
                // upper-cased for the lookup.
                pozKoncaDeklaracji = DynamicLanguageHelper.FindDynamicParameterEOV(temp, pozOdwolaniaDoZmiennejTekstowej, ref lastError);
                if (pozKoncaDeklaracji < 0)
                    throw new ArgumentException(DynamicLanguageResources.Niepoprawne_odwolanie_do_zmiennej_tekstowej_brak_konca_odwolania);
                string nazwaZmiennejTekstowej = temp.Substring(pozOdwolaniaDoZmiennejTekstowej, pozKoncaDeklaracji - pozOdwolaniaDoZmiennejTekstowej + 1).ToUpper();
                string wartoscZmiennej;
                if (zmienneTekstowe.TryGetValue(nazwaZmiennejTekstowej, out wartoscZmiennej))
                {
                    // poz is not advanced after a replacement, so the search restarts at the same
                    // spot and also sees any "^^" inside the inserted value. Unknown names are
                    // skipped one position past the "^^".
                    temp = temp.Substring(0, pozOdwolaniaDoZmiennejTekstowej - 2) +
                        wartoscZmiennej + temp.Substring(pozKoncaDeklaracji + 1);
                }
                else
                    poz = pozOdwolaniaDoZmiennejTekstowej + 1;
            }
            #endregion
            return temp;
        }

        /// <summary>
        /// Rebuilds the cache from the working text. The field is assigned before parsing, so a
        /// malformed declaration throws ArgumentException and leaves a partly filled dictionary
        /// that DynamicParameters returns afterwards.
        /// </summary>
        private void CreateDynamicParameters()
        {
            if (dynamicParameters != null)
            {
                dynamicParameters.Clear();
                dynamicParameters = null;
            }
            dynamicParameters = new Dictionary<string, DynamicParameter>();
            string tStr = temporarySource;
            int _ind1, _ind2;
            int _indeks = 0;
            // najpierw parametry klasyczne
            while (true)
            {
                _indeks++;
                // Searching always restarts at 0 because each parsed declaration is cut out of
                // tStr at the end of the loop body.
                _ind1 = GetDynamicParameterBegIndex(tStr, 0);
                if (_ind1 < 0)
                    break;
                // The end index is exclusive. For "@PAR A PAR@ x" it is 11, so the declaration
                // text is "@PAR A PAR@" and " x" remains.
                _ind2 = GetDynamicParameterEndIndex(tStr, _ind1 + 1);
                if (_ind2 < 0)
                    throw new ArgumentException(DynamicLanguageResources.Brak_zakonczenia_deklaracji_parametru_dynamicznego);
                string _decStr = tStr.Substring(_ind1, _ind2 - _ind1);
                DynamicParameter _param = _dynamicLanguageFactory.CreateDynamicParameter(_decStr, dynamicVariables, checkedIDs);

                // Every EOL or ABC declaration is stored under its name plus the running counter,
                // so several can coexist; an EOL that is the third declaration is stored as
                // "EOL3".
                if ((_param.Name == "EOL"))
                    dynamicParameters.Add(_param.Name + _indeks.ToString(), _param);
                else if ((_param.Name == "ABC"))
                    dynamicParameters.Add(_param.Name + _indeks.ToString(), _param);
                else
                {
                    try
                    {
                        // For other names a duplicate key makes Add throw, and the exception is
                        // swallowed, so the first declaration with that name is kept.
                        dynamicParameters.Add(_param.Name, _param);
                    }
                    catch (Exception)
                    {
                    }
                }
                tStr = tStr.Substring(0, _ind1) + tStr.Substring(_ind2, tStr.Length - _ind2);
            }
            // teraz parametry definicyjne
            while (true)
            {
                _ind1 = GetDynamicParameterDefinitionBegIndex(tStr, 0);
                if (_ind1 < 0)
                    break;
                _ind2 = GetDynamicParameterDefinitionEndIndex(tStr, _ind1 + 1);
                if (_ind2 < 0)
                    throw new ArgumentException(DynamicLanguageResources.Brak_zakonczenia_definicji_parametru_dynamicznego);
                // Definition end indices are inclusive, hence the +1 here and in the cut below.
                string _decStr = tStr.Substring(_ind1, _ind2 - _ind1 + 1);
                DynamicParameter _param = _dynamicLanguageFactory.CreateDynamicParameter(_decStr, dynamicVariables, checkedIDs);
                try
                {
                    dynamicParameters.Add(_param.Name, _param);
                }
                catch (Exception)
                {
                }
                tStr = tStr.Substring(0, _ind1) + tStr.Substring(_ind2 + 1, tStr.Length - _ind2 - 1);
            }
        }

        private string SkipRemovalOfLastDynamicParameterDefinition(string _dynamicExpression)
        {
            string tStr = _dynamicExpression;
            int _ind1, _ind2;
            while (true)
            {
                _ind1 = GetDynamicParameterBegIndex(tStr, 0);
                if (_ind1 < 0)
                    break;
                _ind2 = GetDynamicParameterEndIndex(tStr, _ind1 + 1);
                if (_ind2 < 0)
                    throw new ArgumentException(DynamicLanguageResources.Brak_zakonczenia_deklaracji_parametru_dynamicznego);
                tStr = tStr.Substring(0, _ind1) + tStr.Substring(_ind2, tStr.Length - _ind2);
            }
            return tStr;
        }

        private string ApplyDynamicParameters(string src, IDictionary<string, DynamicParameter> dynamicParameters, IList<int> checkedIDs)
        {
            string tStr = src;
            int _ind1 = 0, _ind2, ind3;
            while (true)
            {
                // iteracja na odwolaniach do parametrow dynamicznych
                _ind1 = GetFirstDynamicParameterCallIndex(tStr, _ind1);
                if (_ind1 < 0)
                    break;
                // The name runs to the character before the first terminator. After "??" is
                // stripped, "??_Q_XML_NAME+1" yields "_Q_XML_NAME", from which the prefix scan
                // removes "_Q" and "_XML_" and leaves "NAME".
                _ind2 = GetDynamicParameterCallingEndIndex(tStr, _ind1 + 2);
                if (_ind2 < 0)
                    throw new ArgumentException(DynamicLanguageResources.Brak_zakonczenia_odwolania_do_parametru_dynamicznego);
                string NameAndFormatStr = tStr.Substring(_ind1 + 2, _ind2 - _ind1 - 2 + 1).ToUpper();
                string fullFormatStr = PobierzObcietyFormatParametruDynamicznego(ref NameAndFormatStr, false);
                DynamicParameter _localDynamicParameter;
                // An unknown name, or a value that formats to null, leaves the "??" call in the
                // text, and scanning continues from its end.
                if (dynamicParameters.TryGetValue(NameAndFormatStr, out _localDynamicParameter))
                {
                    String replacingStr = DynamicParamValueToStrForApplyDynPars(_localDynamicParameter, fullFormatStr);
                    if (replacingStr == null)
                    {
                        _ind1 = _ind2;
                        continue;
                    }
                    // The call is spliced out and its value put in. The brace pass then runs over
                    // the whole text and scanning restarts at 0, so a group whose last "??" was
                    // just replaced is evaluated right away.
                    tStr = tStr.Substring(0, _ind1) + replacingStr + tStr.Substring(_ind2 + 1, tStr.Length - _ind2 - 1);
                    _ind1 += replacingStr.Length;
                }
                else
                {
                    _ind1 = _ind2;
                    continue;
                }
                tStr = RecomputeNestedExpressions(tStr, dynamicParameters, checkedIDs, false, false);
                _ind1 = 0;
            }
            _ind1 = 0;
            while (true)
            {
                _ind1 = GetDynamicParameterDefinitionBegIndex(tStr, _ind1);
                if (_ind1 < 0)
                    break;
                _ind2 = GetDynamicParameterDefinitionEndIndex(tStr, _ind1 + 2);
                if (_ind2 < 0)
                    throw new ArgumentException(DynamicLanguageResources.Brak_zakonczenia_definicji_parametru_dynamicznego);

                // The definition text is parsed by the factory only to learn its name, and the
                // value comes from the given dictionary. For "?@A:abc x" the definition is
                // "?@A:abc".
                DynamicParameter _tempDynamicParameter = _dynamicLanguageFactory.CreateDynamicParameter(tStr.Substring(
                    (_ind1), _ind2 - _ind1 + 1), dynamicVariables, this.checkedIDs);
                DynamicParameter _localDynamicParameter;
                if (dynamicParameters.TryGetValue(_tempDynamicParameter.Name, out _localDynamicParameter))
                {
                    // A parameter without a value leaves its definition in the text.
                    if (_localDynamicParameter.Value == null)
                    {
                        _ind1 = _ind2;
                        continue;
                    }

                    string formatStr = _localDynamicParameter.Format;
                    // Format flags of a definition are read from the end of the parameter's Format
                    // string, while those of a call are read from the front of the call name.
                    string fullFormatStr = PobierzObcietyFormatParametruDynamicznego(ref formatStr, true);
                    string replacingStr = DynamicParamValueToStrForApplyDynPars(_localDynamicParameter, fullFormatStr);
                    if (replacingStr == null)
                    {
                        _ind1 = _ind2;
                        continue;
                    }

                    tStr = tStr.Substring(0, _ind1) + replacingStr + tStr.Substring(_ind2 + 1, tStr.Length - _ind2 - 1);
                    _ind1 += replacingStr.Length - 1;
                }
                else
                {
                    _ind1 = _ind2;
                    continue;
                }
                // As in the call pass, brace groups are evaluated after each replacement and the
                // scan starts again from the beginning.
                tStr = RecomputeNestedExpressions(tStr, dynamicParameters, checkedIDs, false, false);
                _ind1 = 0;
            }
            return tStr;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "res"), System.ComponentModel.Localizable(false)]
        private string DynamicParamValueToStrForApplyDynPars(DynamicParameter _localDynamicParameter, string fullFormatStr)
        {
            string res = string.Empty;
            // Option controls write an integer when the value converts to one and quoted text
            // otherwise. Apostrophes inside the text are doubled unless the flags contain "_NQ".
            if (_localDynamicParameter.ControlType == DynamicParameterControlType.Option)
            {
                bool DbgOccured = false;
                int IntNumber = 0;

                try
                {
                    IntNumber = Convert.ToInt32(Convert.ToString(_localDynamicParameter.Value));
                    DbgOccured = true;
                }
                catch (Exception)
                {
                }

                if (DbgOccured)
                {
                    res = Convert.ToString(IntNumber);
                    if (fullFormatStr.IndexOf("_Q") >= 0)
                        res = "'" + res + "'";
                }
                else
                {
                    res = Convert.ToString(_localDynamicParameter.Value);
                    if (fullFormatStr.IndexOf("_NQ") < 0) // jesli nie ma dopuszczenia do wykorzystania tekstu bez cudzyslowu
                        res = "'" + res.Replace("'", "''") + "'";
                }
            }
            else
            {
                switch (_localDynamicParameter.ValueType)
                {
                    case DynamicParameterValueType.Text:
                        // A text parameter with a non-zero complex ID writes its code instead of
                        // Value. Trailing spaces are trimmed before quoting, so "ab  " becomes
                        // "'ab'".
                        if (_localDynamicParameter.ComplexValueID != 0 && _localDynamicParameter.ComplexValueCode != null)
                        {
                            res = Convert.ToString(_localDynamicParameter.ComplexValueCode);
                        }
                        else
                        {
                            res = Convert.ToString(_localDynamicParameter.Value);
                        }
                        res = res.TrimEnd(); // usunięcie zbędnych spacji z wartości parametru
                        if (fullFormatStr.IndexOf("_NQ") < 0) // jesli nie ma dopuszczenia do wykorzystania tekstu bez cudzyslowu
                            res = "'" + res.Replace("'", "''") + "'";
                        break;
                    case DynamicParameterValueType.Boolean:
                        // Booleans are written as "1" or "0", and quoted only with "_Q".
                        res = _localDynamicParameter.BooleanValue ? "1" : "0";
                        if (fullFormatStr.IndexOf("_Q") >= 0)
                            res = "'" + res + "'";
                        break;
                    case DynamicParameterValueType.IntegerNumber:
                        res = Convert.ToString(Convert.ToInt32(_localDynamicParameter.Value));
                        if (fullFormatStr.IndexOf("_Q") >= 0)
                            res = "'" + res + "'";
                        break;
                    case DynamicParameterValueType.DecimalNumber:
                        // ToString będzie używał .net-owego country settingu, tj. bedzie uzywal przecinka jako separatora ulamkowego,
                        // co nie jest zrozumiałe dla MS_SQL ani dla Firebirda, dlatego wymuszamy amerykanski formatek
                        if (_localDynamicParameter.Value == null || Convert.ToString(_localDynamicParameter.Value) == String.Empty)
                            res = "0";
                        else
                        {
                            // 1234.5 is written as "1234.5" whatever the current culture is, and a
                            // null or empty value is written as "0".
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
                            res = Convert.ToString(Convert.ToDecimal(_localDynamicParameter.Value, culture), culture);
                        }
                        if (fullFormatStr.IndexOf("_Q") >= 0)
                            res = "'" + res + "'";
                        break;
                    case DynamicParameterValueType.Complex:
                        // By default the complex ID is written as a number. "_RES2_" writes the
                        // quoted code instead.
                        if (fullFormatStr.IndexOf("_RES2_") < 0) // standardowe zachownie
                        {
                            res = _localDynamicParameter.ComplexValueID.ToString();
                            if (fullFormatStr.IndexOf("_Q") >= 0)
                                res = "'" + res + "'";
                        }
                        else // own result
                        {
                            res = _localDynamicParameter.ComplexValueCode;
                            if (fullFormatStr.IndexOf("_NQ") < 0) // jesli nie ma dopuszczenia do wykorzystania tekstu bez cudzyslowu
                                res = "'" + res.Replace("'", "''") + "'";
                        }
                        break;
                    case DynamicParameterValueType.Date:
                        {
                            DateTime tempDateTime = _localDynamicParameter.DateTimeValue;
                            // 5 March 2024 becomes CONVERT(DATETIME,'2024-03-05', 120). With "_Q"
                            // the whole call is wrapped in apostrophes and its inner ones doubled,
                            // and with "_YMD_" only "2024-03-05" is written.
                            if (fullFormatStr.IndexOf("_YMD_") < 0)
                            {
                                if (fullFormatStr.IndexOf("_Q") >= 0)
                                    res = "'CONVERT(DATETIME,''" + tempDateTime.Year.ToString() + "-" + tempDateTime.Month.ToString("00") + "-" + tempDateTime.Day.ToString("00") + "'', 120)'";
                                else
                                    res = "CONVERT(DATETIME,'" + tempDateTime.Year.ToString() + "-" + tempDateTime.Month.ToString("00") + "-" + tempDateTime.Day.ToString("00") + "', 120)";
                            }
                            else
                            {
                                res = tempDateTime.Year.ToString("0000") + "-" + tempDateTime.Month.ToString("00") + "-" + tempDateTime.Day.ToString("00");
                                if (fullFormatStr.IndexOf("_Q") >= 0)
                                    res = "'" + res + "'";
                            }
                        }
                        break;
                    case DynamicParameterValueType.Time:
                        {
                            DateTime tempDateTime = _localDynamicParameter.DateTimeValue;
                            if (fullFormatStr.IndexOf("_HMS_") < 0)
                            {
                                // The time is written after a fixed date literal inside CONVERT.
                                // With "_HMS_", 07:08:09.005 is written as "07:08:09.005".
                                if (fullFormatStr.IndexOf("_Q") >= 0)
                                    res = "'CONVERT(DATETIME,''1899-12-30 " + tempDateTime.Hour.ToString("00") + ":" + tempDateTime.Minute.ToString("00") + ":" + tempDateTime.Second.ToString("00") + "." + tempDateTime.Millisecond.ToString("000") + "'', 120)'";
                                else
                                    res = "CONVERT(DATETIME,'1899-12-30 " + tempDateTime.Hour.ToString("00") + ":" + tempDateTime.Minute.ToString("00") + ":" + tempDateTime.Second.ToString("00") + "." + tempDateTime.Millisecond.ToString("000") + "', 120)";
                            }
                            else
                            {
                                res = tempDateTime.Hour.ToString("00") + ":" + tempDateTime.Minute.ToString("00") + ":" + tempDateTime.Second.ToString("00") + "." + tempDateTime.Millisecond.ToString("000");
                                if (fullFormatStr.IndexOf("_Q") >= 0)
                                    res = "'" + res + "'";
                            }
                        }
                        break;
                    case DynamicParameterValueType.DateTime:
                        {
                            DateTime tempDateTime = _localDynamicParameter.DateTimeValue;
                            if (fullFormatStr.IndexOf("_YMDHMS_") < 0)
                            {
                                if (fullFormatStr.IndexOf("_Q") >= 0)
                                    res = "'CONVERT(DATETIME,''" + tempDateTime.Year.ToString("0000") + "-" + tempDateTime.Month.ToString("00") + "-" + tempDateTime.Day.ToString("00") + " " + tempDateTime.Hour.ToString("00") + ":" + tempDateTime.Minute.ToString("00") + ":" + tempDateTime.Second.ToString("00") + "." + tempDateTime.Millisecond.ToString("000") + "'', 120)'";
                                else
                                    res = "CONVERT(DATETIME,'" + tempDateTime.Year.ToString("0000") + "-" + tempDateTime.Month.ToString("00") + "-" + tempDateTime.Day.ToString("00") + " " + tempDateTime.Hour.ToString("00") + ":" + tempDateTime.Minute.ToString("00") + ":" + tempDateTime.Second.ToString("00") + "." + tempDateTime.Millisecond.ToString("000") + "', 120)";
                            }
                            else
                            {
                                res = tempDateTime.Year.ToString("0000") + "-" + tempDateTime.Month.ToString("00") + "-" + tempDateTime.Day.ToString("00") + " " + tempDateTime.Hour.ToString("00") + ":" + tempDateTime.Minute.ToString("00") + ":" + tempDateTime.Second.ToString("00") + "." + tempDateTime.Millisecond.ToString("000");
                                if (fullFormatStr.IndexOf("_Q") >= 0)
                                    res = "'" + res + "'";
                            }
                        }
                        break;
                    default:
                        // Other value types are cast to string. "_DQ_" doubles apostrophes before
                        // any "_Q" quoting.
                        res = (string)_localDynamicParameter.Value;
                        if (fullFormatStr.IndexOf("_DQ_") >= 0)
                            res = res.Replace("'", "''");
                        if (fullFormatStr.IndexOf("_Q") >= 0)
                            res = "'" + res + "'";
                        break;
                };
            }
            if (fullFormatStr.IndexOf("_XML_") >= 0)
            {
                // XML escaping comes last, so the quotes added above are escaped too: 'a' becomes
                // &#039;a&#039;.
                res = EscapeSpecialCharactersInXML(res);
            }
            return res;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "input"), System.ComponentModel.Localizable(false)]
        private string EscapeSpecialCharactersInXML(string input)
        {
            string temp = input;
            // Double quotes become two apostrophes before the apostrophes themselves become
            // &#039;, so each double quote ends up as two &#039; entities.
            temp = temp.Replace("\"", "''"); //bo cudzysłów używany jest do zaznaczenia początku wyniku wyrażenia w apostrofach
            // escape ampersandow (ale takze sprawdzanie czy sa zzescapowane)
            int ampersandIndex = 0;
            while (true)
            {
                // The search resumes from ampersandIndex, which is past every entity already
                // handled.
                ampersandIndex = temp.IndexOf("&", ampersandIndex);
                if (ampersandIndex < 0)
                    break;
                // These entities are already escaped and are skipped whole, so running the method
                // twice does not turn &amp; into &amp;amp;.
                if ((temp.Length >= (ampersandIndex + 6)) && (temp.Substring(ampersandIndex, 6) == "&#039;"))
                    ampersandIndex += 6;
                else if ((temp.Length >= (ampersandIndex + 6)) && (temp.Substring(ampersandIndex, 6) == "&quot;"))
                    ampersandIndex += 6;
                else if ((temp.Length >= (ampersandIndex + 5)) && (temp.Substring(ampersandIndex, 5) == "&amp;"))
                    ampersandIndex += 5;
                else if ((temp.Length >= (ampersandIndex + 4)) && (temp.Substring(ampersandIndex, 4) == "&gt;"))
                    ampersandIndex += 4;
                else if ((temp.Length >= (ampersandIndex + 4)) && (temp.Substring(ampersandIndex, 4) == "&lt;"))
                    ampersandIndex += 4;
                else
                {
                    // A bare ampersand is replaced by &amp;; the index is not advanced, so the
                    // next pass finds the inserted &amp; and skips it.
                    if (ampersandIndex < temp.Length - 1)
                        temp = temp.Substring(0, ampersandIndex) + "&amp;" + temp.Substring(ampersandIndex + 1);
                    else
                        temp = temp.Substring(0, ampersandIndex) + "&amp;";
                }
            }
            // pozostale escape wstawiamy juz bezwarunkowo
            temp = temp.Replace("<", "&lt;");
            temp = temp.Replace(">", "&gt;");
            temp = temp.Replace("'", "&#039;");
            // "a & <b>" becomes "a &amp; &lt;b&gt;". An existing "&lt;" keeps its ampersand
            // because the loop skipped it, and the unconditional replaces only touch bare
            // characters.
            return temp;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1307:Specify StringComparison for clarity"), System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "input"), System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "result"), System.ComponentModel.Localizable(false)]
        private string PobierzObcietyFormatParametruDynamicznego(ref string input, bool suffix)
        {
            // Specjalne formaty:
            // XXXX_Q - cudzyslow przed i za paramertem dynamicznym (moze powodowac cudzyslowy zebrane)
            // XXXX_NQ - brak cudzyslowow przed i za paramertem dynamicznym (jesli parametr dynamiczny jest typu tekstowego)
            // XXXX_DQ_ - dodatkowe cudzyslowy - ewentualnych uzytych cudzyslowow w parametrze dynamicznym
            // XXXX_XML_ - uciecie wszelkich znakow specjalnych XML
            // XXXX_RES2_ - zwracanie VALUE zamiast ID na przyklad dla listy rozwijanej
            // XXXX_YMD_ - typu DATE zostanie zworcony bez odnoszenia do CONVERT i bez hh:mm:ss.sss
            // XXXX_HMS_ - typu TIME zostanie zworcony bez odnoszenia do CONVERT i bez rrrr-mm-dd
            // XXXX_YMDHMS_ - typu DATETIME zostanie zworcony bez odnoszenia do CONVERT
            string[] formaty = new string[] { "_Q", "_NQ", "_DQ_", "_RES2_", "_YMD_", "_HMS_", "_YMDHMS_", "_XML_" };
            // Collects the flags found, in the order they were removed, and passes the stripped
            // name or format back through input.
            string result = String.Empty;
            // teraz kazdy format moze byc zestakowany w kazdej kolejnosc i z kazdym inny
            // chyba najprosciej zrobic sobie up-down szukanie, bez przejmowania sie ilosci znakow
            bool something_detected_in_iteration;
            do
            {
                something_detected_in_iteration = false;
                foreach (string form in formaty)
                {
                    int len = form.Length;
                    if (!suffix)
                    {
                        // The input must be longer than the flag, so a name that is only "_Q" is
                        // not reduced to an empty string. The loop repeats until a full round
                        // strips nothing, so flags can come in any order: "DD_YMD__Q" strips "_Q",
                        // then "_YMD_", and leaves "DD".
                        if (input.Length > len && input.Substring(0, len).ToUpper() == form)
                        {
                            input = input.Substring(len);
                            result += form;
                            something_detected_in_iteration = true;
                        }
                    }
                    else
                    {
                        if (input.Length > len && input.Substring(input.Length - len).ToUpper() == form)
                        {
                            input = input.Substring(0, input.Length - len);
                            result += form;
                            something_detected_in_iteration = true;
                        }
                    }
                }
            }
            while (something_detected_in_iteration);
            return result;
        }

        private string ReplaceCurlyBrackets(string src)
        {
            // Turns escaped braces back into literal ones after every brace group has been
            // evaluated.
            return src.Replace("\\{", "{").Replace("\\}", "}");
        }

        // dynamicParameters może być nullem, wtedy pomijane jest podstawienie _Q wartości tekstowych za apostrofami
        private string RecomputeNestedExpressions(string src, IDictionary<string, DynamicParameter> dynamicParameters, IList<int> checkedIDs, bool forFileName, bool forFileNameNew = false)
        {
            int _poz = 0, _poz1, _poz2;
            int ind1, ind2, indTmp;
            string temp = src;
            while (true)
            {
                // Evaluates brace groups innermost first. A '{' at the very end of the text cannot
                // open a group and ends the loop.
                _poz1 = FindOutsideText("{", temp, _poz);
                if (_poz1 < 0 || _poz1 == temp.Length - 1)
                    break;
                _poz2 = FindOutsideText("}", temp, _poz1);
                if (_poz2 < 0)
                    throw new ArgumentException(DynamicLanguageResources.Brak_zakonczenia_wyrazenia);

                // When another '{' opens before the first '}', the search moves to it, so
                // "{1+{2*3}}" evaluates "{2*3}" first.
                indTmp = FindOutsideText("{", temp, _poz1 + 1);
                // pierwszy fakt, czy {} nie zwiera dalszego otwarcia/zamknięcia
                if (indTmp >= 0 && indTmp < _poz2)
                {
                    _poz = indTmp;
                    continue;
                }
                // Groups still holding unresolved calls or definitions are left alone, and the
                // search moves past their closing brace, so they wait until ApplyDynamicParameters
                // has substituted them.
                indTmp = FindOutsideText("??", temp, _poz1);
                if (indTmp >= 0 && indTmp < _poz2)
                {
                    _poz = _poz2;
                    continue;
                }
                indTmp = FindOutsideText("?@", temp, _poz1);
                if (indTmp >= 0 && indTmp < _poz2)
                {
                    _poz = _poz2;
                    continue;
                }
                indTmp = FindOutsideText("?#", temp, _poz1);
                if (indTmp >= 0 && indTmp < _poz2)
                {
                    _poz = _poz2;
                    continue;
                }

                string _val = temp.Substring(_poz1, _poz2 - _poz1 + 1);
                // w innym przypadku czynimy rekurencyjna komputacje
                bool bQ = false;
                // A group starting with "{_Q" has those three characters removed, and its result
                // is wrapped in apostrophes further below.
                if (_val.Length >= 3 && _val.Substring(0, 3).ToUpper() == "{_Q")
                {
                    bQ = true;
                    if (_val.Length > 3)
                        _val = _val.Substring(3);
                    else
                        _val = String.Empty;
                }

                bool _useEnhancedArg = false;
                string enhancedArgName = String.Empty;
                if (forFileName)
                {
                    // File-name mode notes when the group is a single name such as "{ENAZWA}", so
                    // a text-typed value can be quoted below.
                    Regex _argRx = new Regex("{[a-zA-Z0-9]+}");
                    string _argText = _val;
                    if (_argText.Length > 2 && _argText.Substring(0, 1) == "{" &&
                        _argText.Substring(_argText.Length - 1, 1) == "}")
                    {
                        _argText = DynamicLanguageHelper.RemoveSurroundingStrings(_argText, "{", true);
                        _argText = DynamicLanguageHelper.RemoveSurroundingStrings(_argText, "}", true);
                        _argText = _argText.Trim();
                        enhancedArgName = _argText.ToUpper();
                        _argText = "{" + _argText + "}";
                    }
                    if (_argRx.IsMatch(_argText))
                        _useEnhancedArg = true;
                }

                _val = DynamicLanguageHelper.RemoveSurroundingStrings(_val, "{", true);
                _val = DynamicLanguageHelper.RemoveSurroundingStrings(_val, "}", true);

                string _newExpr = String.Empty;

                // "{Zaznaczenia(t.ID)}" with IDs 3 and 7 becomes "t.ID IN(3,7)" when the boolean
                // parameter ZAZNACZENIA is true. Only the argument before the first comma is used,
                // and the result is "1=1" when that parameter is missing or false. Without any
                // checked IDs the group is replaced by an empty string.
                if (_val.Length >= "Zaznaczenia()".Length &&
                    _val.Substring(0, "Zaznaczenia(".Length).ToUpper().Equals("ZAZNACZENIA(") &&
                    _val.Substring(_val.Length - 1) == ")")
                {
                    if (checkedIDs != null && checkedIDs.Count > 0)
                    {
                        _newExpr = "1=1";
                        DynamicParameter _p1;
                        if (dynamicParameters.TryGetValue("ZAZNACZENIA", out _p1) && _p1.BooleanValue)
                        {
                            string _params = _val.Substring("Zaznaczenia(".Length);
                            int _ii = _params.IndexOf(",");
                            if (_ii >= 0)
                                _params = _params.Substring(0, _ii);
                            else
                                _params = _params.Substring(0, _params.Length - 1);
                            StringBuilder _selList = new StringBuilder();
                            _selList.Append(_params + " IN(");
                            int _i = 0;
                            foreach (int _checkedID in checkedIDs)
                            {
                                if (_i == 0)
                                    _selList.Append(_checkedID.ToString());
                                else
                                    _selList.Append("," + _checkedID.ToString());
                                _i++;
                            }
                            _selList.Append(")");
                            _newExpr = _selList.ToString();

                        }
                    }
                }
                else
                {
                    // Tak wrzucone na wszelki wypadek - wyrażenia wykorzystujące deklaracje zmiennych pomiędzy {}
                    // (ewaluowane poprzez ewaluator wyrażeń dynamicznych) wymagają wyświetlania w reporcie
                    // danych o błędach
                    DynamicExpression _dynamicExpression = _dynamicLanguageFactory.CreateDynamicExpression();
                    try
                    {
                        bool dbg_result;
                        string _orgVal = _val;
                        if (forFileNameNew)
                        {
                            _val = _dynamicExpression.UsunBialeZnaki(_val);
                        }
                        // In file-name mode a group the evaluator reports as failed is put back
                        // between markers rather than braces. The loop never sees it again, and
                        // the markers become braces after the loop.
                        object _value = _dynamicExpression.Evaluate(_val, dynamicVariables, forFileNameNew, out dbg_result);
                        if (forFileNameNew && !dbg_result)
                        {
                            _value = "_FOR_FILE_NAME_FROM_" + _orgVal + "_FOR_FILE_NAME_TO_";
                        }
                        // The three listed date variables are written as short date strings, and a
                        // value equal to 30 December 1899 is written as an empty string.
                        if (_value is DateTime &&
                            (_val.ToLower() == "edata" || _val.ToLower() == "etermin" || _val.ToLower() == "edatadok"))
                        {
                            DateTime dateTime = (DateTime)_value;
                            if (dateTime.Year == 1899 && dateTime.Month == 12 && dateTime.Day == 30)
                            {
                                _newExpr = "";
                            }
                            else
                            {
                                _newExpr = DateTimeExtensions.ToShortDateString(dateTime);
                            }
                        }
                        else if (_value is decimal &&
                            (_val.ToLower() == "edozaplaty" || _val.ToLower() == "edozaplatywal" || _val.ToLower() == "edozaplatysys" || _val.ToLower() == "ewartosc" || _val.ToLower() == "ekwotadok"))
                        {
                            _newExpr = ((decimal)_value).ToString("n2");
                        }
                        else if ((_value is decimal) || (_value is float) || (_value is double))
                        {
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
                            _newExpr = Convert.ToString(_value, culture);
                        }
                        else
                            _newExpr = Convert.ToString(_value);
                    }
                    catch (Exception exc)
                    {
                        // Pobranie zawartości starego, kompatybilnego errora w wyrażeniach dynamicznych
                        _newExpr = _dynamicExpression.TemporaryCalculations;
                        // On an exception the group is replaced by the evaluator's
                        // TemporaryCalculations text, and the message is kept in lastError;
                        // processing continues with the next group.
                        this.lastError = exc.Message;
                    }
                }

                if (bQ)
                {
                    _newExpr = "'" + _newExpr + "'";
                }
                else if (forFileName && _useEnhancedArg)
                {
                    bool checkedParameter = false;
                    DynamicParameter _p1;
                    // A single-name group is quoted when the parameter of that name is Text. A
                    // variable of that name is checked only if no parameter matched.
                    if (dynamicParameters != null && dynamicParameters.TryGetValue(enhancedArgName, out _p1))
                    {
                        if (_p1.ValueType == DynamicParameterValueType.Text)
                            _newExpr = "'" + _newExpr + "'";
                        checkedParameter = true;
                    }
                    DynamicVariable _dynamicVariable;
                    if (!checkedParameter && dynamicVariables != null &&
                        dynamicVariables.TryGetValue(enhancedArgName.ToUpper(), out _dynamicVariable))
                    {
                        if (_dynamicVariable.ValueType == DynamicVariableValueType.Text)
                            _newExpr = "'" + _newExpr + "'";
                        checkedParameter = true;
                    }
                }

                // The whole group, braces included, is replaced, and scanning restarts at 0 so
                // that enclosing groups see the new text.
                if (_poz1 == 0)
                    temp = String.Format("{0}{1}", _newExpr, temp.Substring(_poz2 + 1));
                else
                    temp = String.Format("{0}{1}{2}", temp.Substring(0, _poz1), _newExpr, temp.Substring(_poz2 + 1));
                _poz = 0;
            }
            if (forFileNameNew)
            {
                temp = temp.Replace("_FOR_FILE_NAME_FROM_", "{").Replace("_FOR_FILE_NAME_TO_", "}");
            }
            return temp;
        }

        private bool ComputeBoolInternal(string _evalStr, IDictionary<string, DynamicParameter> dynamicParameters)
        {
            // Brace groups are evaluated in the mode that quotes text-typed single names, and the
            // remaining string is then evaluated as a condition by a new evaluator built with this
            // instance's variables.
            _evalStr = RecomputeNestedExpressions(_evalStr, dynamicParameters, checkedIDs, true, false);
            return _dynamicLanguageFactory.CreateDynamicExpression(_evalStr, dynamicVariables).EvaluateCondition(_evalStr);
        }

        private int GetDynamicParameterBegIndex(string src, int startFrom)
        {
            return FindOutsideText("@PAR ", src, startFrom);
        }

        private int GetDynamicParameterEndIndex(string src, int startFrom)
        {
            // Returns the exclusive end of a declaration. For "@PAR A @PAR B PAR@" the next "@PAR
            // " at 7 comes before " PAR@" at 13, so 6 is returned and the declaration is "@PAR A".
            // When " PAR@" is missing, -1 is returned even if another declaration follows.
            int _end1 = FindOutsideText(" PAR@", src, startFrom);
            int _end2 = FindOutsideText("@PAR ", src, startFrom);
            if (_end2 >= 0 && _end2 < _end1)
                return _end2 - 1;
            if (_end1 >= 0)
                _end1 += " PAR@".Length;
            return _end1;
        }

        private int GetDynamicParameterDefinitionBegIndex(string src, int startFrom)
        {
            return FindOutsideText("?@", src, startFrom);
        }

        private int GetDynamicParameterDefinitionEndIndex(string src, int startFrom)
        {
            // Returns the inclusive end. "@?" counts only when no other "?@" opens before it; the
            // search for that starts one character later so the definition's own "?@" is not
            // found. "?@A@?" ends at 4.
            int _end = FindOutsideText("@?", src, startFrom);
            int _end2 = FindOutsideText("?@", src, startFrom + 1);
            if (_end >= 0)
                if (_end < _end2 || _end2 < 0)
                    return _end + 1;
            // Without "@?", the value after the first ':' runs to the end FindDynamicParameterEOV
            // gives, and -1 is returned when there is no ':'.
            int _dbg = FindOutsideText(":", src, startFrom);
            if (_dbg < 0)
                return -1;
            return FindDynamicParameterEOV(src, _dbg + 1);
        }

        private int GetFirstDynamicParameterCallIndex(string src, int startFrom)
        {
            return FindOutsideText("??", src, startFrom);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "maxMeanInstance"), System.ComponentModel.Localizable(false)]
        private int GetDynamicParameterCallingEndIndex(string src, int startFrom)
        {
            // Inclusive end of a call name: the character before the earliest terminator outside
            // quotes, or the last index when no terminator is found. For "??NAME+1" searched from
            // 2 this is 5, covering "NAME".
            int maxMeanInstance = src.Length - 1;
            string[] knownCharacters = new string[] { " ", ")", "+", "-", "*", "/", "=",
                ",", ";", "|", "<", ">", "+", "\"",
                "\r", "\n" , "{", "}"};
            foreach (string pattern in knownCharacters)
            {
                int charIndex = FindOutsideText(pattern, src, startFrom);
                if (charIndex >= 0 && charIndex - 1 < maxMeanInstance)
                    maxMeanInstance = charIndex - 1;
            }
            return maxMeanInstance;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "varName"), System.ComponentModel.Localizable(false)]
        private void LoadRequiredDynamicVariablesList()
        {
            // Twenty names are appended, not replaced, so callers invoke this only while the list
            // is empty. Three of the names are never set by SetMultipleDynamicVariables and are
            // only removed when ooti is null.
            listOfOOTI.Add("eTypZrodla".ToUpper());
            listOfOOTI.Add("eTyp".ToUpper());
            listOfOOTI.Add("ePodTyp".ToUpper());
            listOfOOTI.Add("eID".ToUpper());
            listOfOOTI.Add("eNazwa".ToUpper());
            listOfOOTI.Add("eNumer".ToUpper());
            listOfOOTI.Add("eOpis".ToUpper());
            listOfOOTI.Add("eData".ToUpper());
            listOfOOTI.Add("eDataDok".ToUpper());
            listOfOOTI.Add("eTermin".ToUpper());
            listOfOOTI.Add("ePodmiotTyp".ToUpper());
            listOfOOTI.Add("ePodmiotID".ToUpper());
            listOfOOTI.Add("eWartosc".ToUpper());
            listOfOOTI.Add("eKwotaDok".ToUpper());
            listOfOOTI.Add("eWaluta".ToUpper());
            listOfOOTI.Add("eEMail".ToUpper());
            listOfOOTI.Add("eEMailDW".ToUpper());
            listOfOOTI.Add("eOpeModID".ToUpper());
            listOfOOTI.Add("eSerwisWartoscZleceniaSerwisowego".ToUpper());
            listOfOOTI.Add("eSerwisNazwaUrzadzeniaNaZleceniuSerwisowym".ToUpper());
        }

        private void SetMultipleDynamicVariables()
        {
            // Without an ooti object every listed name is deleted, so stale values from an earlier
            // object do not stay visible to expressions.
            if (ooti == null)
            {
                if (dynamicVariables != null)
                {
                    foreach (var item in listOfOOTI)
                        ClearDynamicVariable(item);
                }
                return;
            }
            if (dynamicVariables == null)
                dynamicVariables = new Dictionary<string, DynamicVariable>();
            // Seventeen variables are written. The pairs eTypZrodla/eTyp, eData/eDataDok and
            // eWartosc/eKwotaDok receive the same values under old and new names.
            SetDynamicVariableInt("eTypZrodla", ooti.Type); // nazwa ustarzala (della kompatybilnosci)
            SetDynamicVariableInt("eTyp", ooti.Type);
            SetDynamicVariableInt("ePodTyp", ooti.SubType);
            SetDynamicVariableInt("eID", ooti.ID);
            SetDynamicVariableString("eNazwa", ooti.Name);
            SetDynamicVariableString("eNumer", ooti.FullNumber);
            SetDynamicVariableString("eOpis", ooti.Description);
            SetDynamicVariableDateTime("eData", ooti.Date); // nazwa ustarzala (della kompatybilnosci)
            SetDynamicVariableDateTime("eDataDok", ooti.Date);
            SetDynamicVariableDateTime("eTermin", ooti.DateLimit);
            SetDynamicVariableInt("ePodmiotTyp", ooti.SubjectType);
            SetDynamicVariableInt("ePodmiotID", ooti.SubjectId);
            SetDynamicVariableDecimal("eWartosc", ooti.Value); // nazwa ustarzala (della kompatybilnosci)
            SetDynamicVariableDecimal("eKwotaDok", ooti.Value);
            SetDynamicVariableString("eWaluta", ooti.Currency);
            SetDynamicVariableString("eEMail", ooti.EMailTo);
            SetDynamicVariableString("eEMailDW", ooti.EMailCC);
        }

        private void ClearDynamicVariable(string _name)
        {
            if (dynamicVariables == null)
                return;
            string _nameUp = _name.ToUpper();
            // Keys are upper-cased on write, so removal upper-cases the name as well.
            if (dynamicVariables.ContainsKey(_nameUp))
                dynamicVariables.Remove(_nameUp);
        }

        private void SetDynamicVariableInt([Localizable(false)] String _name, Int32 _value)
        {
            DynamicVariable tempVariable;
            // An existing variable only gets a new Value and keeps its earlier ValueType;
            // otherwise a runtime IntegerNumber variable is added under the upper-cased name. The
            // property is non-null here because SetMultipleDynamicVariables creates the dictionary
            // first.
            if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out tempVariable))
            {
                tempVariable.Value = _value;
            }
            else
            {
                this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), _value,
                    DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.Runtime));
            }
        }

        private void SetDynamicVariableString([Localizable(false)] String _name, String _value)
        {
            DynamicVariable tempVariable;
            // Same update-or-add rule, adding a Text variable when the name is new.
            if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out tempVariable))
            {
                tempVariable.Value = _value;
            }
            else
            {
                this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), _value,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.Runtime));
            }
        }

        private void SetDynamicVariableDateTime([Localizable(false)] String _name, DateTime _value)
        {
            DynamicVariable tempVariable;
            // Same update-or-add rule, adding a Date variable when the name is new.
            if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out tempVariable))
            {
                tempVariable.Value = _value;
            }
            else
            {
                this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), _value,
                    DynamicVariableValueType.Date, DynamicVariableValueRange.Runtime));
            }
        }

        private void SetDynamicVariableDecimal([Localizable(false)] String _name, Double _value)
        {
            DynamicVariable tempVariable;
            // Same update-or-add rule, adding a DecimalNumber variable. The stored value is the
            // double passed in.
            if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out tempVariable))
            {
                tempVariable.Value = _value;
            }
            else
            {
                this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), _value,
                    DynamicVariableValueType.DecimalNumber, DynamicVariableValueRange.Runtime));
            }
        }
    }
}
