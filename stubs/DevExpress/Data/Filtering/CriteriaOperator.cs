// Stand-in for the DevExpress WinForms suite: DevExpress.Data.Filtering criteria (property, value,
// Contains function, AND/OR group, comparisons) that the stand-in grid and look-ups evaluate on each
// row, and Parse for the filter strings a view's ActiveFilterString takes ("[A] = 1 OR ([B] >= '...')").
namespace DevExpress.Data.Filtering
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    public enum FunctionOperatorType { Contains }

    public enum GroupOperatorType { And, Or }

    public abstract class CriteriaOperator
    {
        /// <summary>The value of this criterion for one row.</summary>
        internal abstract object Evaluate(object row);

        internal bool Fit(object row) => Evaluate(row) is bool b && b;

        /// <summary>Parses a filter string: [Field], 'text', numbers, = &lt;&gt; &lt; &gt; &lt;= &gt;=, AND, OR, NOT and parentheses.</summary>
        public static CriteriaOperator Parse(string text) => string.IsNullOrWhiteSpace(text) ? null : new CriteriaParser(text).ParseAll();

        /// <summary>A property of the row; a dotted name ("A.B") follows the path.</summary>
        internal static object PropertyValue(object row, string name)
        {
            foreach (var part in name.Split('.'))
            {
                if (row == null) return null;
                row = TypeDescriptor.GetProperties(row).Find(part, true)?.GetValue(row);
            }
            return row;
        }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
        internal override object Evaluate(object row) => PropertyValue(row, PropertyName);
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value) { Value = value; }
        public object Value { get; }
        internal override object Evaluate(object row) => Value;
    }

    public class FunctionOperator : CriteriaOperator
    {
        /// <summary>
        /// The type argument is ignored and Evaluate always acts as Contains, unlike DevExpress,
        /// where FunctionOperator keeps its OperatorType and evaluates many functions.
        /// </summary>
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands)
        {
            Operands = operands.ToList();
        }

        public List<CriteriaOperator> Operands { get; }

        internal override object Evaluate(object row)
        {
            // Contains(text, part): case-insensitive, null text contains nothing.
            var text = Operands[0].Evaluate(row)?.ToString();
            var part = Operands[1].Evaluate(row)?.ToString() ?? string.Empty;
            return text != null && text.IndexOf(part, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands = operands.ToList();
        }

        public GroupOperatorType OperatorType { get; }
        public List<CriteriaOperator> Operands { get; }

        internal override object Evaluate(object row) =>
            OperatorType == GroupOperatorType.And ? Operands.All(o => o.Fit(row)) : Operands.Any(o => o.Fit(row));
    }

    /// <summary>A comparison or NOT read from a filter string.</summary>
    internal class BinaryCriteria : CriteriaOperator
    {
        readonly string op;
        readonly CriteriaOperator left, right;

        internal BinaryCriteria(string op, CriteriaOperator left, CriteriaOperator right)
        {
            this.op = op;
            this.left = left;
            this.right = right;
        }

        internal override object Evaluate(object row)
        {
            if (op == "NOT") return !left.Fit(row);
            var l = left.Evaluate(row);
            var r = right.Evaluate(row);
            int? cmp = Compare(l, r);
            switch (op)
            {
                case "=": return cmp == 0;
                case "<>": return cmp != 0;
                case "<": return cmp < 0;
                case ">": return cmp > 0;
                case "<=": return cmp <= 0;
                case ">=": return cmp >= 0;
            }
            throw new InvalidOperationException("Unknown operator " + op);
        }

        /// <summary>Compares a row value with a value from the filter text, read as the row value's type.</summary>
        static int? Compare(object l, object r)
        {
            if (l == null || r == null) return l == null && r == null ? 0 : (int?)null;
            var type = Nullable.GetUnderlyingType(l.GetType()) ?? l.GetType();
            if (type.IsEnum) { l = Convert.ToInt64(l); type = typeof(long); }
            object rv;
            try
            {
                if (type == typeof(DateTime) && r is string s) rv = DateTime.Parse(s, CultureInfo.CurrentCulture);
                else rv = Convert.ChangeType(r, type, CultureInfo.InvariantCulture);
            }
            catch (Exception) { return string.Compare(l.ToString(), r.ToString(), StringComparison.CurrentCulture); }
            return Comparer.Default.Compare(l, rv);
        }
    }

    internal class CriteriaParser
    {
        readonly List<string> tokens = new List<string>();
        int pos;

        internal CriteriaParser(string text)
        {
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                if (c == '[') { i = text.IndexOf(']', i) + 1; if (i == 0) throw new FormatException("Missing ]"); }
                else if (c == '\'')
                {
                    i++;
                    while (i < text.Length && !(text[i] == '\'' && (i + 1 >= text.Length || text[i + 1] != '\''))) i += text[i] == '\'' ? 2 : 1;
                    if (i >= text.Length) throw new FormatException("Missing '");
                    i++;
                }
                else if (c == '(' || c == ')') i++;
                else if ("<>=!".IndexOf(c) >= 0) { i++; while (i < text.Length && "<>=".IndexOf(text[i]) >= 0) i++; }
                else while (i < text.Length && !char.IsWhiteSpace(text[i]) && "()[]'<>=!".IndexOf(text[i]) < 0) i++;
                tokens.Add(text.Substring(start, i - start));
            }
        }

        string Peek => pos < tokens.Count ? tokens[pos] : null;
        string Next() => tokens[pos++];
        bool IsWord(string w) => string.Equals(Peek, w, StringComparison.OrdinalIgnoreCase);

        internal CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            if (Peek != null) throw new FormatException("Unexpected " + Peek);
            return result;
        }

        CriteriaOperator ParseOr()
        {
            var list = new List<CriteriaOperator> { ParseAnd() };
            while (IsWord("OR")) { Next(); list.Add(ParseAnd()); }
            return list.Count == 1 ? list[0] : new GroupOperator(GroupOperatorType.Or, list);
        }

        CriteriaOperator ParseAnd()
        {
            var list = new List<CriteriaOperator> { ParseNot() };
            while (IsWord("AND")) { Next(); list.Add(ParseNot()); }
            return list.Count == 1 ? list[0] : new GroupOperator(GroupOperatorType.And, list);
        }

        CriteriaOperator ParseNot()
        {
            if (!IsWord("NOT")) return ParseComparison();
            Next();
            return new BinaryCriteria("NOT", ParseNot(), null);
        }

        CriteriaOperator ParseComparison()
        {
            var left = ParseOperand();
            var op = Peek;
            if (op == null || "<>=!".IndexOf(op[0]) < 0) return left;
            Next();
            return new BinaryCriteria(op == "==" ? "=" : op == "!=" ? "<>" : op, left, ParseOperand());
        }

        CriteriaOperator ParseOperand()
        {
            if (Peek == null) throw new FormatException("Unexpected end of filter");
            var t = Next();
            if (t == "(") { var inner = ParseOr(); if (Peek != ")") throw new FormatException("Missing )"); Next(); return inner; }
            if (t[0] == '[') return new OperandProperty(t.Substring(1, t.Length - 2));
            if (t[0] == '\'') return new OperandValue(t.Substring(1, t.Length - 2).Replace("''", "'"));
            if (decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out var number)) return new OperandValue(number);
            if (string.Equals(t, "true", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
            if (string.Equals(t, "false", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
            // Functions, Like, In, Between and #date# literals end here with this error, unlike
            // the DevExpress parser, which accepts them.
            throw new FormatException("Unexpected " + t);
        }
    }
}
