using System;

namespace Fk.Core.Attributes
{
    /// <summary>
    /// How a creator's objects are compared when read back from the accounting program.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class DataRWTypeAttribute : Attribute
    {
        public enum CompareType
        {
            /// <summary>
            /// By the object's text (term).
            /// </summary>
            Term
        }
    }
}
