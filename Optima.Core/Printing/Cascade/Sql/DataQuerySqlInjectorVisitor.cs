/*
 * Tree visitor that edits a parsed T-SQL query in place for DataQueryBuilder. Only the first
 * QuerySpecification it reaches is changed: it may get TOP 100 PERCENT, have Filter ANDed into its
 * WHERE, and have Sorting merged into its ORDER BY. Later specifications, such as a UNION's second
 * branch, are walked unchanged. Filter and sorting texts are parsed inside a placeholder SELECT,
 * so they must be valid as a WHERE condition and as an ORDER BY list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Optima.Printing.Cascade.Sql
{
    internal class DataQuerySqlInjectorVisitor : TSqlFragmentVisitor
    {
        private readonly SqlScriptGenerator _scriptGenerator = SqlParserProvider.ScriptGenerator;

        public string Filter { get; set; }
        public string Sorting { get; set; }
        public bool InjectTop100Percent { get; set; }

        /// <summary>
        /// Set on the first QuerySpecification and never reset, so calling Accept again with the
        /// same instance changes nothing.
        /// </summary>
        private bool firstVisit;

        public override void Visit(QuerySpecification node)
        {
            if (firstVisit)
            {
                base.Visit(node);
                return;
            }

            firstVisit = true;

            if (InjectTop100Percent)
            {
                AddTop100Percent(node);
            }

            if (!string.IsNullOrEmpty(Filter))
            {
                AddFilter(node);
            }

            if (!string.IsNullOrEmpty(Sorting))
            {
                AddSorting(node);
            }

            base.Visit(node);
        }

        /// <summary>
        /// Columns named in Sorting come first, then existing ORDER BY columns not already named.
        /// Keys ignore case, and a repeated key keeps its first position but takes the last
        /// element. Example: existing ORDER BY Date, Id with Sorting "id DESC, Name" gives ORDER BY
        /// id DESC, Name, Date.
        /// </summary>
        private void AddSorting(QuerySpecification node)
        {
            IEnumerable<ExpressionWithSortOrder> customOrderByElements = ParseOrderByElements(Sorting);
            Dictionary<string, ExpressionWithSortOrder> finalOrderByElements =
                new Dictionary<string, ExpressionWithSortOrder>(StringComparer.OrdinalIgnoreCase);

            foreach (ExpressionWithSortOrder customElement in customOrderByElements)
            {
                // Entries that are not plain column references, such as expressions or ordinal
                // positions, get no name and are dropped, both here and from the existing clause.
                var columnName = GetColumnName(customElement);
                if (columnName != null)
                {
                    finalOrderByElements[columnName] = customElement;
                }
            }

            if (node.OrderByClause != null)
            {
                foreach (ExpressionWithSortOrder existingElement in node.OrderByClause.OrderByElements)
                {
                    var columnName = GetColumnName(existingElement);
                    if (columnName != null && !finalOrderByElements.ContainsKey(columnName))
                    {
                        finalOrderByElements.Add(columnName, existingElement);
                    }
                }
            }

            // If neither list yields a column name, the existing ORDER BY is left as it was.
            if (finalOrderByElements.Any())
            {
                if (node.OrderByClause == null)
                {
                    node.OrderByClause = new OrderByClause();
                }
                else
                {
                    node.OrderByClause.OrderByElements.Clear();
                }

                // Nothing is removed from the dictionary, so in the .NET implementation Values
                // come back in insertion order, which sets the final sort priority.
                foreach (ExpressionWithSortOrder orderingColumn in finalOrderByElements.Values)
                {
                    node.OrderByClause.OrderByElements.Add(orderingColumn);
                }
            }

            base.Visit(node);
        }

        /// <summary>
        /// Joins identifier parts with dots, so t.Name and Name count as different columns.
        /// </summary>
        private string GetColumnName(ExpressionWithSortOrder element)
        {
            if (element.Expression is ColumnReferenceExpression columnReference)
            {
                IEnumerable<string> columnNameParts =
                    columnReference.MultiPartIdentifier.Identifiers.Select(identifier => identifier.Value);
                return string.Join(".", columnNameParts);
            }

            return null;
        }

        /// <summary>
        /// Example: WHERE a = 1 OR b = 2 with Filter "c = 3" becomes WHERE (a = 1 OR b = 2) AND (c
        /// = 3).
        /// </summary>
        private void AddFilter(QuerySpecification node)
        {
            var filterCondition = ParseCondition(Filter);

            if (node.WhereClause == null)
            {
                node.WhereClause = new WhereClause
                {
                    SearchCondition = filterCondition
                };
            }
            else
            {
                // ScriptDom adds no parentheses on its own, so both sides are wrapped to keep an OR
                // from binding differently once it is joined with AND here.
                var combinedCondition = new BooleanBinaryExpression
                {
                    FirstExpression = new BooleanParenthesisExpression { Expression = node.WhereClause.SearchCondition },
                    BinaryExpressionType = BooleanBinaryExpressionType.And,
                    SecondExpression = new BooleanParenthesisExpression { Expression = filterCondition }
                };

                node.WhereClause.SearchCondition = combinedCondition;
            }
        }

        /// <summary>
        /// An existing TOP, such as TOP 10, is kept as is; only a query without TOP gets TOP 100
        /// PERCENT.
        /// </summary>
        private void AddTop100Percent(QuerySpecification node)
        {
            if (node.TopRowFilter == null)
            {
                node.TopRowFilter = new TopRowFilter
                {
                    Expression = new IntegerLiteral { Value = "100" },
                    Percent = true
                };
            }
        }

        /// <summary>
        /// Places the condition in a placeholder query and takes its WHERE condition back out.
        /// DUMMY is never resolved, because the text is only parsed.
        /// </summary>
        private static BooleanExpression ParseCondition(string conditionText)
        {
            string dummySql = $"SELECT * FROM DUMMY WHERE {conditionText};";

            TSqlFragment fragment = SqlParserProvider.Parser.Parse(new StringReader(dummySql), out IList<ParseError> errors);

            if (errors.Any())
            {
                throw new InvalidOperationException("Error parsing condition: " + errors.First().Message);
            }

            return (((fragment as TSqlScript).Batches[0].Statements[0] as SelectStatement).QueryExpression as
                    QuerySpecification)
                .WhereClause.SearchCondition;
        }

        /// <summary>
        /// Uses the same placeholder approach for a sort list and returns the parsed elements,
        /// which AddSorting then moves into the target tree.
        /// </summary>
        public static IEnumerable<ExpressionWithSortOrder> ParseOrderByElements(string orderByText)
        {
            string dummySql = $"SELECT * FROM DUMMY ORDER BY {orderByText};";

            TSqlFragment fragment = SqlParserProvider.Parser.Parse(new StringReader(dummySql), out IList<ParseError> errors);

            if (errors.Any())
            {
                throw new InvalidOperationException("Error parsing ORDER BY clause: " + errors.First().Message);
            }

            return (((fragment as TSqlScript).Batches[0].Statements[0] as SelectStatement).QueryExpression as
                    QuerySpecification)
                .OrderByClause.OrderByElements;
        }
    }
}
