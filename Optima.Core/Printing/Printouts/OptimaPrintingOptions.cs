/*
 * A fluent builder that records the implementation types used by DependencyInjection. Its
 * constructor is internal, so callers only fill an instance passed to their callback. Each With
 * method stores a type and returns the same object, so calls can be chained. Calling the same
 * method again replaces the earlier type. The generic constraints ensure at compile time that each
 * recorded type implements the interface it will be registered under.
 */
using Optima.Base.Abstractions.Database;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.Abstractions.Services;
using Optima.Utils.DynamicLanguage.Services;
using System;
using System.Collections.Generic;

namespace Optima.Printing.Printouts
{
    public class OptimaPrintingOptions
    {
        /// <summary>
        /// Keyed by the closed factory service type, so a second engine for the same parameters
        /// type replaces the first.
        /// </summary>
        internal IDictionary<Type, Type> PrintoutEngines { get; } = new Dictionary<Type, Type>();
        internal OptimaPrintingOptions()
        {
        }

        internal Type DbConnectionFactoryType { get; private set; }
        internal Type DynamicParameterHandler { get; private set; }
        internal Type DynamicExpressionHandler { get; private set; }
        internal Type PrintDecompressorType { get; private set; }

        public OptimaPrintingOptions WithDbConnectionFactory<TDbConnectionFactory>()
            where TDbConnectionFactory : IDbConnectionFactory
        {
            DbConnectionFactoryType = typeof(TDbConnectionFactory);
            return this;
        }

        public OptimaPrintingOptions WithDynamicParameterHandler<TDynamicParameterHandler>()
            where TDynamicParameterHandler : IDynamicParameterHandler
        {
            DynamicParameterHandler = typeof(TDynamicParameterHandler);
            return this;
        }

        public OptimaPrintingOptions WithDynamicExpressionHandler<TDynamicExpressionHandler>()
            where TDynamicExpressionHandler : IDynamicExpressionHandler
        {
            DynamicExpressionHandler = typeof(TDynamicExpressionHandler);
            return this;
        }

        public OptimaPrintingOptions WithPrintDecompressor<TPrintDecompressor>()
            where TPrintDecompressor : IPrintDecompressor
        {
            PrintDecompressorType = typeof(TPrintDecompressor);
            return this;
        }

        public OptimaPrintingOptions WithPrintoutEngine<TPrintoutFactory, TPrintoutParameters>()
            where TPrintoutFactory : IPrintoutFactory<TPrintoutParameters>
            where TPrintoutParameters : IPrintoutParameters
        {
            // For example, WithPrintoutEngine<F, P>() stores IPrintoutFactory<P> mapped to F.
            PrintoutEngines[typeof(IPrintoutFactory<TPrintoutParameters>)] = typeof(TPrintoutFactory);
            return this;
        }
    }
}
