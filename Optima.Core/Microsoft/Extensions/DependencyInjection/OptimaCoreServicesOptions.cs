/*
 * Collects the choices a caller makes in the AddOptimaCore options action and hands them to the
 * registration code through internal getters. Each Use method stores a type, an instance or an
 * action and returns the same object, so calls can be chained; a later call of the same kind
 * replaces the earlier value. The type and the instance for one service are kept separately, and
 * the registration code prefers the instance when both are set. A field left null means the
 * default is registered, or for printing that nothing is added.
 */
using Optima.Core.Abstractions;
using Optima.Results;
using System;

namespace Microsoft.Extensions.DependencyInjection
{
    public class OptimaCoreServicesOptions
    {
        /// <summary>
        /// Set by the generic Use method; the container then builds the initializer itself as a
        /// singleton.
        /// </summary>
        private Type ApplicationObjectInitializerType;
        private IApplicationObjectInitializer ApplicationObjectInitializerInstance;


        private Type SignInConfigurationType;
        private ISignInConfiguration SignInConfigurationInstance;

        /// <summary>
        /// The action runs later, during registration, not when UsePrinting is called.
        /// </summary>
        private Action<Optima.Printing.Printouts.OptimaPrintingOptions> PrintingOptionsAction;

        internal Type GetApplicationObjectInitializerType()
        {
            return ApplicationObjectInitializerType;
        }

        private void SetApplicationObjectInitializerType(Type value)
        {
            ApplicationObjectInitializerType = value;
        }

        internal IApplicationObjectInitializer GetApplicationObjectInitializer()
        {
            return ApplicationObjectInitializerInstance;
        }

        private void SetApplicationObjectInitializerInstance(IApplicationObjectInitializer value)
        {
            ApplicationObjectInitializerInstance = value;
        }

        internal Type GetSignInConfigurationType()
        {
            return SignInConfigurationType;
        }

        private void SetSignInConfigurationType(Type value)
        {
            SignInConfigurationType = value;
        }

        internal ISignInConfiguration GetSignInConfiguration()
        {
            return SignInConfigurationInstance;
        }

        private void SetSignInConfigurationInstance(ISignInConfiguration value)
        {
            SignInConfigurationInstance = value;
        }

        internal Action<Optima.Printing.Printouts.OptimaPrintingOptions> GetPrintingOptions()
        {
            return PrintingOptionsAction;
        }

        /// <summary>
        /// Registers the printouts with the dynamic-language handlers and engines the caller gives;
        /// without this call no printing services are registered.
        /// </summary>
        public OptimaCoreServicesOptions UsePrinting(Action<Optima.Printing.Printouts.OptimaPrintingOptions> printingOptions)
        {
            PrintingOptionsAction = printingOptions;
            return this;
        }

        public OptimaCoreServicesOptions UseApplicationObjectInitializer<T>() where T : class, IApplicationObjectInitializer
        {
            SetApplicationObjectInitializerType(typeof(T));
            return this;
        }

        /// <summary>
        /// An instance given here wins over a type set by the generic overload, whichever of the
        /// two was called first.
        /// </summary>
        public OptimaCoreServicesOptions UseApplicationObjectInitializer(IApplicationObjectInitializer applicationObjectInitializer)
        {
            SetApplicationObjectInitializerInstance(applicationObjectInitializer);
            return this;
        }

        public OptimaCoreServicesOptions UseSignInConfiguration<T>(ServiceLifetime lifetime = ServiceLifetime.Singleton) where T : class, ISignInConfiguration
        {
            SetSignInConfigurationType(typeof(T));
            return this;
        }

        /// <summary>
        /// As with the initializer, this instance wins over a type from the generic overload and is
        /// registered as the singleton itself.
        /// </summary>
        public OptimaCoreServicesOptions UseSignInConfiguration(ISignInConfiguration signInConfiguration)
        {
            SetSignInConfigurationInstance(signInConfiguration);
            return this;
        }
    }
}
