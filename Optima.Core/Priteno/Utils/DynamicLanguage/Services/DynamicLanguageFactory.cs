/*
 * Creates the dynamic language objects and injects the handlers given at construction, so callers
 * of these methods need not supply them. Expressions receive the expression handler. Parameters
 * receive the parameter handler plus this factory. Expression managers receive only this factory,
 * which lets parameters and managers create further objects through the same handlers. Every
 * overload passes its arguments straight to the matching constructor without checking them.
 */
using Priteno.Utils.DynamicLanguage.DynamicExpressions;
using Priteno.Utils.DynamicLanguage.DynamicParameters;
using Priteno.Utils.DynamicLanguage.DynamicVariables;
using System.Collections.Generic;

namespace Priteno.Utils.DynamicLanguage.Services
{
    internal class DynamicLanguageFactory : IDynamicLanguageFactory
    {
        /// <summary>
        /// Set once in the constructor and shared by every DynamicParameter this instance creates.
        /// </summary>
        private readonly IDynamicParameterHandler _dynamicParameterHandler;
        /// <summary>
        /// Shared by every DynamicExpression this instance creates.
        /// </summary>
        private readonly IDynamicExpressionHandler _dynamicExpressionHandler;

        /// <summary>
        /// Neither handler is checked for null here.
        /// </summary>
        public DynamicLanguageFactory(IDynamicParameterHandler dynamicParameterHandler, IDynamicExpressionHandler dynamicExpressionHandler)
        {
            _dynamicParameterHandler = dynamicParameterHandler;
            _dynamicExpressionHandler = dynamicExpressionHandler;
        }
        public DynamicExpression CreateDynamicExpression()
        {
            return new DynamicExpression(_dynamicExpressionHandler);
        }

        public DynamicExpression CreateDynamicExpression(string source, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            return new DynamicExpression(source, dynamicVariables, _dynamicExpressionHandler);
        }

        public DynamicParameter CreateDynamicParameter()
        {
            // The parameter receives this factory along with the parameter handler.
            return new DynamicParameter(_dynamicParameterHandler, this);
        }

        public DynamicParameter CreateDynamicParameter(string source)
        {
            return new DynamicParameter(source, _dynamicParameterHandler, this);
        }

        public DynamicParameter CreateDynamicParameter(string source, IDictionary<string, DynamicVariable> dynamicVariables, IList<int> checkedIDs)
        {
            return new DynamicParameter(source, dynamicVariables, checkedIDs, _dynamicParameterHandler, this);
        }

        public DynamicParameter CreateDynamicParameter(string name, object value)
        {
            return new DynamicParameter(name, value, _dynamicParameterHandler, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager()
        {
            // Managers get no handler directly, only this factory.
            return new DynamicExpressionManager(this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string source)
        {
            return new DynamicExpressionManager(source, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables)
        {
            return new DynamicExpressionManager(source, dynamicVariables, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IPritenoObjectTypeInfoForDynamicLanguage pritenoObjectTypeInfo)
        {
            return new DynamicExpressionManager(source, dynamicVariables, pritenoObjectTypeInfo, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IList<int> checkedIDs)
        {
            return new DynamicExpressionManager(source, dynamicVariables, checkedIDs, this);
        }

        /// <summary>
        /// This is the fullest overload. The shorter ones leave out the type info, the checked IDs
        /// or the variables.
        /// </summary>
        public DynamicExpressionManager CreateDynamicExpressionManager(string source, IDictionary<string, DynamicVariable> dynamicVariables, IPritenoObjectTypeInfoForDynamicLanguage pritenoObjectTypeInfo, IList<int> checkedIDs)
        {
            return new DynamicExpressionManager(source, dynamicVariables, pritenoObjectTypeInfo, checkedIDs, this);
        }
    }
}
