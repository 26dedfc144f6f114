namespace Optima.Core.Abstractions.Resources
{
    /// <summary>
    /// Texts of the core messages, looked up by key in MainResources.resx.
    /// </summary>
    internal static class MainResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Created on first access. Lookups pass no culture, so they use the current UI culture,
        /// and a missing key returns null.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Optima.Core.Abstractions.Resources.MainResources", typeof(MainResources).Assembly);

        internal static string UnexpectedError => ResourceManager.GetString("UnexpectedError");

        internal static string NoAmountsForTheTaxpayer => ResourceManager.GetString("NoAmountsForTheTaxpayer");
    }
}
