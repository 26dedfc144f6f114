/*
 * Builds dynamic-language objects from two handlers that are supplied once at construction.
 * Expressions receive the expression handler. Parameters receive the parameter handler and the
 * factory itself. Expression managers receive only the factory, so parameters and managers hold a
 * reference back to this same instance. Each call constructs a new object, and the factory keeps
 * no state besides the two handlers. The overloads differ only in which of text, variables, type
 * info and indexes they forward.
 */
using Optima.Utils.DynamicLanguage;
using Optima.Utils.DynamicLanguage.DynamicExpressions;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;
using Optima.Utils.DynamicLanguage.Services;
using System.Collections.Generic;

namespace DynamicLanguageFactories
{
    internal class DynamicLanguageFactory : IDynamicLanguageFactory
    {
        /// <summary>
        /// Passed to every DynamicParameter created here, and never to expressions or managers.
        /// </summary>
        private readonly IDynamicParameterHandler parameterHandler;

        /// <summary>
        /// Passed to every DynamicExpression created here.
        /// </summary>
        private readonly IDynamicExpressionHandler expressionHandler;

        /// <summary>
        /// Stores both handlers as passed, without checking for null, so they stay fixed for the
        /// factory's lifetime.
        /// </summary>
        public DynamicLanguageFactory(IDynamicParameterHandler parameterHandler, IDynamicExpressionHandler expressionHandler)
        {
            this.parameterHandler = parameterHandler;
            this.expressionHandler = expressionHandler;
        }

        public DynamicExpression CreateDynamicExpression()
        {
            return new DynamicExpression(expressionHandler);
        }

        public DynamicExpression CreateDynamicExpression(string text, IDictionary<string, DynamicVariable> variables)
        {
            return new DynamicExpression(text, variables, expressionHandler);
        }

        public DynamicParameter CreateDynamicParameter()
        {
            return new DynamicParameter(parameterHandler, this);
        }

        public DynamicParameter CreateDynamicParameter(string text)
        {
            return new DynamicParameter(text, parameterHandler, this);
        }

        public DynamicParameter CreateDynamicParameter(string text, IDictionary<string, DynamicVariable> variables, IList<int> indexes)
        {
            return new DynamicParameter(text, variables, indexes, parameterHandler, this);
        }

        public DynamicParameter CreateDynamicParameter(string text, object value)
        {
            return new DynamicParameter(text, value, parameterHandler, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager()
        {
            // Managers receive no handler directly, only this factory.
            return new DynamicExpressionManager(this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string text)
        {
            return new DynamicExpressionManager(text, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string text, IDictionary<string, DynamicVariable> variables)
        {
            return new DynamicExpressionManager(text, variables, this);
        }

        /// <summary>
        /// typeInfo and indexes are forwarded unchanged; these overloads only choose which manager
        /// constructor runs.
        /// </summary>
        public DynamicExpressionManager CreateDynamicExpressionManager(string text, IDictionary<string, DynamicVariable> variables, IOptimaObjectTypeInfoForDynamicLanguage typeInfo)
        {
            return new DynamicExpressionManager(text, variables, typeInfo, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string text, IDictionary<string, DynamicVariable> variables, IList<int> indexes)
        {
            return new DynamicExpressionManager(text, variables, indexes, this);
        }

        public DynamicExpressionManager CreateDynamicExpressionManager(string text, IDictionary<string, DynamicVariable> variables, IOptimaObjectTypeInfoForDynamicLanguage typeInfo, IList<int> indexes)
        {
            return new DynamicExpressionManager(text, variables, typeInfo, indexes, this);
        }
    }
}
