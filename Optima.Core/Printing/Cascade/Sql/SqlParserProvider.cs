/*
 * Lazily creates one T-SQL parser and one script generator and shares them across all callers,
 * both set to the compatibility level 160 syntax. The parser builds the tree that the visitor
 * edits, and the generator turns the edited tree back into SQL.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Optima.Printing.Cascade.Sql
{
    internal class SqlParserProvider
    {
        private static TSqlParser _parser;
        private static SqlScriptGenerator _scriptGenerator;

        public static TSqlParser Parser
        {
            get
            {
                if (_parser == null)
                {
                    // With initialQuotedIdentifiers set to true, double-quoted text parses as
                    // identifiers, not string literals.
                    _parser = new TSql160Parser(initialQuotedIdentifiers: true);
                }

                return _parser;
            }
        }

        public static SqlScriptGenerator ScriptGenerator
        {
            get
            {
                if (_scriptGenerator == null)
                {
                    // Generated SQL uses uppercase keywords and no statement semicolons, which
                    // suits placing the query inside a CTE.
                    SqlScriptGeneratorOptions options = new SqlScriptGeneratorOptions
                    {
                        SqlVersion = SqlVersion.Sql160,
                        KeywordCasing = KeywordCasing.Uppercase,
                        IncludeSemicolons = false
                    };

                    _scriptGenerator = new Sql160ScriptGenerator(options);
                }

                return _scriptGenerator;
            }
        }
    }
}
