/*
 * Creates the dynamic language's main objects: expressions, parameters and expression managers.
 * Each kind has an empty overload and overloads that add context. That context can be a source
 * text, a string-keyed dictionary of dynamic variables, an object description or a list of checked
 * IDs, so callers pass only what they have.
 */
using System.Collections.Generic;
using Optima.Utils.DynamicLanguage.DynamicExpressions;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Utils.DynamicLanguage.Services
{
    public interface IDynamicLanguageFactory
    {
        DynamicExpression CreateDynamicExpression();

        DynamicExpression CreateDynamicExpression(string source,
                                  IDictionary<string, DynamicVariable> dynamicVariables);

        DynamicParameter CreateDynamicParameter();

        DynamicParameter CreateDynamicParameter(string source);

        /// <summary>
        /// Only parameters and managers accept checkedIDs. Expressions take at most a source and
        /// variables.
        /// </summary>
        DynamicParameter CreateDynamicParameter(string source,
                IDictionary<string, DynamicVariable> dynamicVariables,
                IList<int> checkedIDs);

        /// <summary>
        /// Builds a parameter from a name and a ready value rather than from a source text.
        /// </summary>
        DynamicParameter CreateDynamicParameter(string name, object value);

        DynamicExpressionManager CreateDynamicExpressionManager();

        DynamicExpressionManager CreateDynamicExpressionManager(string source);

        DynamicExpressionManager CreateDynamicExpressionManager(string source,
                                     IDictionary<string, DynamicVariable> dynamicVariables);

        DynamicExpressionManager CreateDynamicExpressionManager(string source,
                                     IDictionary<string, DynamicVariable> dynamicVariables,
                                     IOptimaObjectTypeInfoForDynamicLanguage optimaObjectTypeInfo);

        DynamicExpressionManager CreateDynamicExpressionManager(string source,
                                     IDictionary<string, DynamicVariable> dynamicVariables,
                                     IList<int> checkedIDs);

        /// <summary>
        /// Takes all four optional inputs at once. Each of the other manager overloads takes a
        /// subset of these.
        /// </summary>
        DynamicExpressionManager CreateDynamicExpressionManager(string source,
                                     IDictionary<string, DynamicVariable> dynamicVariables,
                                     IOptimaObjectTypeInfoForDynamicLanguage optimaObjectTypeInfo,
                                     IList<int> checkedIDs);
    }
}
