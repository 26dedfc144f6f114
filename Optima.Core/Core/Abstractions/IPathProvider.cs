namespace Optima.Core.Abstractions
{
    public interface IPathProvider
    {
        /// <summary>
        /// Base directory shared by all companies, without the per-company folder.
        /// </summary>
        string GetBaseExchangeDirectory();

        /// <summary>
        /// Gets a sanitized version of the currently open company.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Thrown if no company is currently open in the ERP.
        /// </exception>
        /// <returns>Sanitized company name.</returns>
        string GetSafeCompanyFolderName();
    }
}
