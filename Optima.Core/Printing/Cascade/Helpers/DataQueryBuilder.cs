/*
 * Rewrites a recordset's SQL data query before it runs. Build parses the query with ScriptDom and
 * lets DataQuerySqlInjectorVisitor add the filter, sorting and TOP 100 PERCENT to the first query
 * specification it reaches. It then regenerates the SQL text. When condition columns are set, that
 * text is wrapped in a CTE that adds one 0/1 column per condition. The With methods only store
 * values, so their order does not matter, and Build creates a new visitor on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Optima.Printing.Cascade.Sql;

namespace Optima.Printing.Cascade.Helpers
{
    internal class DataQueryBuilder
    {
        private string _filter;
        private string _sorting;
        private IDictionary<string, string> _conditionColumns;

        public DataQueryBuilder WithFilter(string filter)
        {
            _filter = filter;
            return this;
        }

        public DataQueryBuilder WithSorting(string sorting)
        {
            _sorting = sorting;
            return this;
        }

        public DataQueryBuilder WithConditionColumns(IDictionary<string, string> conditionColumns)
        {
            _conditionColumns = conditionColumns;
            return this;
        }

        public string Build(string query)
        {
            DataQuerySqlInjectorVisitor injector = new DataQuerySqlInjectorVisitor();

            if (!string.IsNullOrEmpty(_filter))
            {
                injector.Filter = _filter;
            }

            if (!string.IsNullOrEmpty(_sorting))
            {
                injector.Sorting = _sorting;
            }

            // TOP 100 PERCENT is needed because the query becomes a CTE body below, and SQL Server
            // rejects ORDER BY inside a CTE unless TOP, OFFSET or FOR XML is present.
            if (_conditionColumns != null)
            {
                injector.InjectTop100Percent = true;
            }

            query = VisitQuery(query, injector);

            if (_conditionColumns != null)
            {
                query = AddConditionColumns(query);
            }

            return query;
        }

        /// <summary>
        /// Example: with {IsBig: "Amount &gt; 100"} the result is WITH BaseData AS ( query ) SELECT
        /// *, (CASE WHEN Amount &gt; 100 THEN 1 ELSE 0 END) AS IsBig FROM BaseData. Condition texts
        /// and column names are inserted verbatim.
        /// </summary>
        private string AddConditionColumns(string query)
        {
            StringBuilder sb = new StringBuilder();

                sb.AppendLine("WITH BaseData AS (");
            sb.AppendLine(query.Trim());
            sb.AppendLine(")");

            sb.AppendLine("SELECT");
                sb.Append(" *");
            // An empty dictionary writes no comma, so the result is just SELECT * FROM BaseData
            // over the query.
            sb.AppendLine(_conditionColumns.Any() ? "," : string.Empty);

            var conditionSqlLines = new List<string>();
            foreach (string columnName in _conditionColumns.Keys)
            {
                string condition = _conditionColumns[columnName];
                conditionSqlLines.Add("(CASE WHEN " + condition + " THEN 1 ELSE 0 END) AS " + columnName);
            }

            if (conditionSqlLines.Any())
            {
                sb.AppendLine(" " + string.Join("," + Environment.NewLine + " ", conditionSqlLines));
            }

            sb.AppendLine("FROM BaseData");

            return sb.ToString();
        }

        private string VisitQuery(string query, DataQuerySqlInjectorVisitor injector)
        {
            TSqlParser parser = SqlParserProvider.Parser;
            TSqlFragment fragment;
            IList<ParseError> errors;

            using (TextReader reader = new StringReader(query))
            {
                fragment = parser.Parse(reader, out errors);
            }

            // Any parse error stops the build with one exception listing every error message; no
            // partly rewritten query is returned.
            if (errors != null && errors.Count > 0)
            {
                // Handle parse errors
                string errorMessage = string.Join(Environment.NewLine, errors.Select(e => e.Message));
                throw new InvalidOperationException("Error parsing SQL query: " + errorMessage);
            }

            // The visitor edits the parsed tree in place. The script is regenerated from that
            // tree, so the query's original formatting and comments are not kept.
            fragment.Accept(injector);

            SqlParserProvider.ScriptGenerator.GenerateScript(fragment, out string script);
            // A trailing semicolon would not parse once the query sits inside the CTE parentheses.
            return script.Trim().TrimEnd(';');
        }
    }
}
