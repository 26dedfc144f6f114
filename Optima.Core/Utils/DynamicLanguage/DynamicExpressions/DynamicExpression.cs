using DateHelpers;
using ObjectHelpers;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Optima.Utils.DynamicLanguage.DynamicExpressions
{
    /// <summary>
    /// Evaluator of a single expression, the text between "{" and "}" once parameters are
    /// substituted. Literals: numbers with a dot ("12.5"), texts in apostrophes with '' for an
    /// apostrophe, dates as texts ('2017-02-01', '2017-2-1 09:05:00.000') or as day numbers.
    /// Variables come from the dictionary (upper-case keys), then from the handler. Operators,
    /// from the weakest: OR, AND, NOT, comparisons (= &lt;&gt; &lt; &gt; &lt;= &gt;=), + - and
    /// &amp; (concatenation), * / %, unary minus; parentheses group. Functions: Today(),
    /// Date(m, d, y), Cla2DateTime(n), Cla2Time(n), CONVERT(DATETIME, 'text'[, style]) and the
    /// handler calls GetConfigVariable, GetSqlQueryResult, OperatorId, OperatorKod, CIV,
    /// FullFirmDatabaseName, FullConfigDatabaseName. Dates take part in arithmetic as day numbers
    /// counted from 1800-12-28, the same numbers Today() and Date() return. True and False are
    /// the texts a computed condition comes back as.
    /// </summary>
    public class DynamicExpression
    {
        private readonly IDynamicExpressionHandler handler;
        private readonly string source;
        private IDictionary<string, DynamicVariable> variables;
        private bool forFileName;
        private string text;
        /// <summary>
        /// Parse state is kept in fields, so one instance can evaluate only one expression at a
        /// time.
        /// </summary>
        private int pos;

        public DynamicExpression(IDynamicExpressionHandler handler)
        {
            this.handler = handler;
            TemporaryCalculations = string.Empty;
        }

        public DynamicExpression(string source, IDictionary<string, DynamicVariable> dynamicVariables, IDynamicExpressionHandler handler)
            : this(handler)
        {
            this.source = source;
            DynamicVariables = dynamicVariables;
        }

        /// <summary>
        /// Used when Evaluate is given no dictionary of its own.
        /// </summary>
        public IDictionary<string, DynamicVariable> DynamicVariables { get; set; }

        /// <summary>
        /// The message of the last failed evaluation, shown in place of the value; empty after a
        /// successful one.
        /// </summary>
        public string TemporaryCalculations { get; private set; }

        public object Evaluate(string expression, IDictionary<string, DynamicVariable> dynamicVariables, bool forFileName)
        {
            bool success;
            return Evaluate(expression, dynamicVariables, forFileName, out success);
        }

        /// <summary>
        /// A faulty expression throws, except in file-name mode, where it gives null and success
        /// false so that the caller can keep the expression text. In file-name mode a variable
        /// gives its ForFileNameValue.
        /// </summary>
        public object Evaluate(string expression, IDictionary<string, DynamicVariable> dynamicVariables, bool forFileName, out bool success)
        {
            // Cleared first so that the message from an earlier failure does not stay.
            TemporaryCalculations = string.Empty;
            // A null dictionary falls back to DynamicVariables.
            variables = dynamicVariables ?? DynamicVariables;
            this.forFileName = forFileName;
            text = expression ?? string.Empty;
            pos = 0;
            try
            {
                object result = string.Empty;
                // An empty or all-white-space expression gives an empty string.
                if (!AtEnd())
                {
                    result = ParseOr();
                    // Input left over, as in "1 2", is an error rather than being ignored.
                    if (!AtEnd())
                        throw Unexpected();
                }
                success = true;
                return result;
            }
            catch (Exception exc)
            {
                TemporaryCalculations = exc.Message;
                if (!forFileName)
                    throw;
                success = false;
                return null;
            }
        }

        /// <summary>
        /// An empty condition is true: "@H()" marks a parameter hidden without an expression.
        /// </summary>
        public bool EvaluateCondition(string expression)
        {
            // A null expression falls back to the one given to the constructor.
            if (expression == null)
                expression = source;
            if (string.IsNullOrWhiteSpace(expression))
                return true;
            return ToCondition(Evaluate(expression, DynamicVariables, false));
        }

        /// <summary>
        /// Removes white space outside apostrophes: "{ eNumer & '_' }" gives "{eNumer&'_'}".
        /// </summary>
        public string UsunBialeZnaki(string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            var result = new System.Text.StringBuilder(str.Length);
            bool wTekscie = false;
            foreach (char c in str)
            {
                // A doubled apostrophe toggles twice, so the text stays open and its white space
                // is kept.
                if (c == '\'')
                    wTekscie = !wTekscie;
                if (wTekscie || !char.IsWhiteSpace(c))
                    result.Append(c);
            }
            return result.ToString();
        }

        #region Parser

        private object ParseOr()
        {
            object left = ParseAnd();
            while (Keyword("OR"))
            {
                object right = ParseAnd();
                // Both sides are always evaluated; an error on the right still throws when the
                // left is already true.
                left = ToCondition(left) | ToCondition(right);
            }
            return left;
        }

        private object ParseAnd()
        {
            object left = ParseNot();
            while (Keyword("AND"))
            {
                object right = ParseNot();
                left = ToCondition(left) & ToCondition(right);
            }
            return left;
        }

        private object ParseNot()
        {
            if (Keyword("NOT"))
                return !ToCondition(ParseNot());
            return ParseComparison();
        }

        private object ParseComparison()
        {
            object left = ParseAdditive();
            // Two-character operators are tried first, or "<=" would read as "<" followed by "=".
            string op = Operator("<=", ">=", "<>", "=", "<", ">");
            if (op == null)
                return left;
            // Only one comparison per level: "1 < 2 < 3" leaves "< 3" unparsed and fails.
            int cmp = Compare(left, ParseAdditive());
            switch (op)
            {
                case "<=": return cmp <= 0;
                case ">=": return cmp >= 0;
                case "<>": return cmp != 0;
                case "=": return cmp == 0;
                case "<": return cmp < 0;
                default: return cmp > 0;
            }
        }

        private object ParseAdditive()
        {
            object left = ParseMultiplicative();
            string op;
            while ((op = Operator("+", "-", "&")) != null)
            {
                object right = ParseMultiplicative();
                // '&' always concatenates. '+' concatenates when either side is text ('1' + 2
                // gives "12") and adds otherwise (1 + 2 gives 3).
                if (op == "&" || op == "+" && (left is string || right is string))
                    left = ToText(left) + ToText(right);
                else if (op == "+")
                    left = ToNumber(left) + ToNumber(right);
                else
                    left = ToNumber(left) - ToNumber(right);
            }
            return left;
        }

        private object ParseMultiplicative()
        {
            object left = ParseUnary();
            string op;
            while ((op = Operator("*", "/", "%")) != null)
            {
                decimal l = ToNumber(left), r = ToNumber(ParseUnary());
                // A zero divisor throws DivideByZeroException, which is handled like any other
                // error.
                left = op == "*" ? l * r : op == "/" ? l / r : l % r;
            }
            return left;
        }

        private object ParseUnary()
        {
            // Unary minus binds tighter than * and may repeat: "--1" is 1.
            if (Operator("-") != null)
                return -ToNumber(ParseUnary());
            return ParsePrimary();
        }

        private object ParsePrimary()
        {
            if (AtEnd())
                throw new ArgumentException(DynamicLanguageResources.Niedokończone_wyrażenie);
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                object value = ParseOr();
                Expect(')');
                return value;
            }
            if (c == '\'')
                return ParseText();
            // A condition in braces is computed first and comes back as the text True or False.
            if (Keyword("TRUE"))
                return true;
            if (Keyword("FALSE"))
                return false;
            // Digits and dots are read greedily. "1.2.3" fails to parse and is reported, while
            // ".5" is accepted. No sign or thousands separator is allowed.
            if (char.IsDigit(c) || c == '.' && pos + 1 < text.Length && char.IsDigit(text[pos + 1]))
            {
                int start = pos;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                    pos++;
                decimal number;
                if (!decimal.TryParse(text.Substring(start, pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                    throw Unexpected(text.Substring(start, pos - start));
                return number;
            }
            if (char.IsLetter(c) || c == '_')
            {
                string name = ReadName();
                // ReadName skips trailing white space, so "Today ()" is still a call.
                if (!AtEnd() && text[pos] == '(')
                {
                    pos++;
                    return Call(name.ToUpper(), ReadArguments(name.ToUpper() == "CONVERT"));
                }
                return ReadVariable(name);
            }
            throw new ArgumentException(string.Format(DynamicLanguageResources.Nieoczekiwany_znak_w_wyrażeniu, c, pos + 1));
        }

        private string ParseText()
        {
            var result = new System.Text.StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= text.Length)
                    throw new ArgumentException(DynamicLanguageResources.Brakujacy_apostrof);
                if (text[pos] == '\'')
                {
                    // Two apostrophes inside a text stand for one.
                    if (pos + 1 < text.Length && text[pos + 1] == '\'')
                        pos++;
                    else
                    {
                        pos++;
                        return result.ToString();
                    }
                }
                result.Append(text[pos]);
                pos++;
            }
        }

        /// <summary>
        /// CONVERT takes a type name (DATETIME) as its first argument, not a value.
        /// </summary>
        private List<object> ReadArguments(bool typeNameFirst)
        {
            var args = new List<object>();
            // At the end of the text the loop is entered, and ParsePrimary reports the unfinished
            // expression.
            if (AtEnd() || text[pos] != ')')
            {
                do
                {
                    // A letter-led first argument of CONVERT is taken as a bare name, not a
                    // variable. Only the second argument is converted; the type name and style are
                    // not used.
                    if (typeNameFirst && args.Count == 0 && !AtEnd() && char.IsLetter(text[pos]))
                        args.Add(ReadName());
                    else
                        args.Add(ParseOr());
                }
                while (Operator(",") != null);
            }
            Expect(')');
            return args;
        }

        private object Call(string name, List<object> args)
        {
            // Calls are dispatched on name and argument count, so a wrong count falls to the
            // default and is reported as "NAME(".
            switch (name + "/" + args.Count)
            {
                case "TODAY/0": return (decimal)handler.Today.ToDayNumber();
                // The arguments are month, day, year, truncated to integers. An impossible date
                // makes DateTime throw.
                case "DATE/3": return (decimal)new DateTime((int)ToNumber(args[2]), (int)ToNumber(args[0]), (int)ToNumber(args[1])).ToDayNumber();
                case "CLA2DATETIME/1": return ToDate(args[0]) ?? throw Unexpected(ToText(args[0]));
                // Clarion time: hundredths of a second since midnight plus one, on the day
                // 1899-12-30 that times use here.
                case "CLA2TIME/1": return new DateTime(1899, 12, 30).AddMilliseconds((double)Math.Max(0, ToNumber(args[0]) - 1) * 10);
                case "CONVERT/2":
                case "CONVERT/3": return ToDate(args[1]) ?? throw Unexpected(ToText(args[1]));
                case "GETCONFIGVARIABLE/1": return handler.GetConfigVariable(ToText(args[0]));
                case "GETSQLQUERYRESULT/1":
                case "GETSQLQUERYRESULT/2":
                    // The optional second argument is a condition; without it false is passed.
                    object result = handler.GetSqlQueryResult(ToText(args[0]), args.Count > 1 && ToCondition(args[1]));
                    // DBNull becomes empty text so that '&' and comparisons still work.
                    return result == DBNull.Value ? string.Empty : result;
                case "OPERATORID/0": return (decimal)handler.OperatorId;
                case "OPERATORKOD/0": return handler.OperatorKod;
                case "CIV/0": return handler.CIV;
                case "FULLFIRMDATABASENAME/0": return handler.FullFirmDatabaseName;
                case "FULLCONFIGDATABASENAME/0": return handler.FullConfigDatabaseName;
                default: throw Unexpected(name + "(");
            }
        }

        private object ReadVariable(string name)
        {
            DynamicVariable variable;
            // The name is upper-cased for the dictionary, and a dictionary entry wins over the
            // handler. The handler gets the name as written.
            if (variables != null && variables.TryGetValue(name.ToUpper(), out variable))
            {
                if (forFileName)
                    return variable.ForFileNameValue;
                switch (variable.ValueType)
                {
                    case DynamicVariableValueType.Date: return variable.DateTimeValue;
                    case DynamicVariableValueType.Boolean: return variable.BooleanValue;
                    case DynamicVariableValueType.IntegerNumber:
                    // Blank or null values read as 0; other non-numeric text throws.
                    case DynamicVariableValueType.DecimalNumber: return ToNumber(variable.Value);
                    default: return variable.Value == DBNull.Value ? string.Empty : variable.Value;
                }
            }
            string value = handler == null ? null : handler.GetDynamicVariableValue(name, variables);
            // A null answer from the handler means an unknown name.
            if (value == null)
                throw Unexpected(name);
            return value;
        }

        #endregion

        #region Scanner

        private bool AtEnd()
        {
            // Skips white space as a side effect, so every token reader that calls it starts at a
            // non-space character.
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
            return pos >= text.Length;
        }

        private string ReadName()
        {
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_'))
                pos++;
            string name = text.Substring(start, pos - start);
            AtEnd();
            return name;
        }

        private string Operator(params string[] operators)
        {
            if (AtEnd())
                return null;
            foreach (string op in operators)
            {
                if (string.CompareOrdinal(text, pos, op, 0, op.Length) == 0)
                {
                    pos += op.Length;
                    return op;
                }
            }
            return null;
        }

        private bool Keyword(string word)
        {
            // Matched case-insensitively and only at a word boundary: "ORDER" is not OR.
            if (AtEnd() || pos + word.Length > text.Length ||
                string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = pos + word.Length;
            if (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
                return false;
            pos = end;
            return true;
        }

        private void Expect(char c)
        {
            if (AtEnd())
                throw new ArgumentException(DynamicLanguageResources.Niedokończone_wyrażenie);
            if (text[pos] != c)
                throw Unexpected();
            pos++;
        }

        private ArgumentException Unexpected()
        {
            int end = pos;
            // The reported phrase runs from the current position to the next white space; at the
            // end it is empty.
            while (end < text.Length && !char.IsWhiteSpace(text[end]))
                end++;
            return Unexpected(text.Substring(pos, end - pos));
        }

        private static ArgumentException Unexpected(string phrase)
        {
            return new ArgumentException(string.Format(DynamicLanguageResources.Blad_parsowania_nieoczekiwana_fraza_w_wyrazeniu, phrase));
        }

        #endregion

        #region Values

        private static bool IsNumber(object value)
        {
            return value is decimal || value is int || value is long || value is short || value is double || value is float || value is byte;
        }

        private static bool TryNumber(object value, out decimal number)
        {
            number = 0;
            if (IsNumber(value))
                number = Convert.ToDecimal(value);
            else if (value is bool)
                number = (bool)value ? 1 : 0;
            else if (value is DateTime)
                number = ((DateTime)value).ToDayNumber();
            else
                return decimal.TryParse(Convert.ToString(value).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number);
            return true;
        }

        private static decimal ToNumber(object value)
        {
            decimal number;
            if (TryNumber(value, out number))
                return number;
            // Null, DBNull and blank text count as 0; any other non-numeric text throws.
            if (value == null || value == DBNull.Value || Convert.ToString(value).Trim() == string.Empty)
                return 0;
            throw Unexpected(Convert.ToString(value));
        }

        private static DateTime? ToDate(object value)
        {
            if (value is DateTime)
                return (DateTime)value;
            if (IsNumber(value))
                return ((int)Convert.ToDecimal(value)).ToDateTime();
            try
            {
                // An unreadable text gives null, and the caller decides whether that is an error.
                return DynamicLanguageHelper.Str2DateTime(Convert.ToString(value).Trim());
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string ToText(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToShortDateString();
            if (IsNumber(value))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return value == DBNull.Value ? string.Empty : Convert.ToString(value);
        }

        private static bool ToCondition(object value)
        {
            if (value is bool)
                return (bool)value;
            if (IsNumber(value))
                return Convert.ToDecimal(value) != 0;
            return value.ToBoolean();
        }

        /// <summary>
        /// A date compares with a date, a day number or a date text; a number with anything that
        /// reads as a number; everything else compares as text.
        /// </summary>
        private static int Compare(object left, object right)
        {
            if (left is DateTime || right is DateTime)
            {
                // Date comparison is used only when both sides convert to dates; otherwise it
                // falls through to number or text comparison.
                DateTime? l = ToDate(left), r = ToDate(right);
                if (l.HasValue && r.HasValue)
                    return l.Value.CompareTo(r.Value);
            }
            // Booleans compare as 1 and 0, so "TRUE = 1" is true. Text such as 'abc' against 5
            // falls through to text comparison.
            if (IsNumber(left) || IsNumber(right) || left is bool || right is bool)
            {
                decimal l, r;
                if (TryNumber(left, out l) && TryNumber(right, out r))
                    return l.CompareTo(r);
            }
            // Ordinal, so the comparison is case-sensitive: 'a' <> 'A'.
            return string.CompareOrdinal(ToText(left), ToText(right));
        }

        #endregion
    }
}
