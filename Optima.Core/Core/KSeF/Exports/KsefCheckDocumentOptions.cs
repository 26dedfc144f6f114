using System;

namespace Optima.Core.KSeF.Exports
{
    /// <summary>
    /// Flags enum: options can be combined with bitwise OR, and Default is zero, which means no
    /// option is set.
    /// </summary>
    [Flags]
    public enum KsefCheckDocumentOptions
    {
        /// <summary>
        /// Applies all validation rules by default.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Prevents rejection of the document based on draft box check.
        /// </summary>
        IgnoreDraft = 1 << 0 // = 1
    }
}
