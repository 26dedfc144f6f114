namespace Optima.Core.KSeF.Exports.Resources
{
    /// <summary>
    /// Reasons a document cannot be sent to KSeF; {0} is the KSeF or document number, looked up by key in KsefExportCheckDocument.resx.
    /// </summary>
    internal static class KsefExportCheckDocument
    {
        /// <summary>
        /// Built on first access and kept for the process; concurrent first calls may each build a
        /// manager, and the last one assigned is kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name must equal the namespace-qualified name of the embedded
        /// KsefExportCheckDocument.resx. If the class or namespace is renamed without the resource,
        /// every lookup fails.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Optima.Core.KSeF.Exports.Resources.KsefExportCheckDocument", typeof(KsefExportCheckDocument).Assembly);

        /// <summary>
        /// Each key must match a name in the .resx exactly. Strings come from the current UI
        /// culture, and a key missing from the file gives null.
        /// </summary>
        internal static string ParameterDoNotSendToKSeF => ResourceManager.GetString("ParameterDoNotSendToKSeF");

        internal static string ParameterIssuedInTheEmergencyMode => ResourceManager.GetString("ParameterIssuedInTheEmergencyMode");

        internal static string InvoiceIsCanceled => ResourceManager.GetString("InvoiceIsCanceled");

        internal static string InvoiceIsAnOriginalDocument => ResourceManager.GetString("InvoiceIsAnOriginalDocument");

        internal static string InvoiceIsDraft => ResourceManager.GetString("InvoiceIsDraft");

        internal static string InvoiceAlreadyBeenSentToKSeF => ResourceManager.GetString("InvoiceAlreadyBeenSentToKSeF");

        internal static string UPOForSourceDocumentNotCollected => ResourceManager.GetString("UPOForSourceDocumentNotCollected");

        internal static string NotSupportedCorectionType => ResourceManager.GetString("NotSupportedCorectionType");

        internal static string SourceDocumentForCorrectionNotSent => ResourceManager.GetString("SourceDocumentForCorrectionNotSent");

        internal static string IssuedBeforeTheDateOfActivationKSeF => ResourceManager.GetString("IssuedBeforeTheDateOfActivationKSeF");

        internal static string UPOForAdvanceDocumentNotCollected => ResourceManager.GetString("UPOForAdvanceDocumentNotCollected");

        internal static string ParameterOutsideTheSystem => ResourceManager.GetString("ParameterOutsideTheSystem");

        internal static string DocumentSentByEDIKSeF => ResourceManager.GetString("DocumentSentByEDIKSeF");

        internal static string UnknownValidationMessage => ResourceManager.GetString("UnknownValidationMessage");

        internal static string IncorrectDocumentType => ResourceManager.GetString("IncorrectDocumentType");
    }
}
