/*
 * Gives expression evaluation its context: today's date, database names and the operator, plus
 * lookups of dynamic variables, configuration variables and SQL query results.
 */
using System;
using System.Collections.Generic;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Utils.DynamicLanguage.Services
{
    public interface IDynamicExpressionHandler
    {
        DateTime Today { get; }

        string FullFirmDatabaseName { get;  }

        string FullConfigDatabaseName { get; }

        bool CIV { get; }

        int OperatorId { get; }
        
        string OperatorKod { get; }

        /// <summary>
        /// Takes the variable dictionary on each call instead of holding one.
        /// </summary>
        string GetDynamicVariableValue(string name,
                                IDictionary<string, DynamicVariable> dynamicVariables);

        string GetConfigVariable(string name);

        object GetSqlQueryResult(string query, bool useConfigDatabase);
    }
}
