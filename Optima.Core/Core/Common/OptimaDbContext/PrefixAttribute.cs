using System;

namespace Optima.Core.Common.OptimaDbContext
{
    /// <summary>
    /// Indycates that class has own prefix like MAG or CRM.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited=false)]
    public class PrefixAttribute : Attribute
    {
        private readonly string _prefix;

        /// <summary>
        /// Read-only; the value is fixed by the constructor argument.
        /// </summary>
        public string Prefix 
        { 
            get => _prefix; 
        }

        public PrefixAttribute(string prefix)
        {
            _prefix = prefix;
        }
    }
}
