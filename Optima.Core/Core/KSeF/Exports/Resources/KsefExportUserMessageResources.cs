namespace Optima.Core.KSeF.Exports.Resources
{
    /// <summary>
    /// Texts of the export messages shown to the user, looked up by key in KsefExportUserMessageResources.resx.
    /// </summary>
    internal static class KsefExportUserMessageResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Optima.Core.KSeF.Exports.Resources.KsefExportUserMessageResources", typeof(KsefExportUserMessageResources).Assembly);

        internal static string InvoiceStatusFetchFailed => ResourceManager.GetString("InvoiceStatusFetchFailed");
    }
}
