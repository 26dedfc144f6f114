/*
 * Resolves file-system locations for the application. The base exchange directory comes from an
 * optional IExchangeDirectoryProvider service when one is registered, and otherwise from
 * configuration. A folder name is derived from the company database name, with invalid file-name
 * characters replaced.
 */
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;
using System;
using System.IO;
using System.Linq;

namespace Optima.Core.Services
{
    public class PathProvider : IPathProvider
    {
        private readonly IExchangeDirectoryProvider _optimaExchangeDirectoryProvider;
        private readonly IOptimaConfiguration _optimaConfiguration;
        private readonly IOptimaApplication _optimaApplication;

        public PathProvider(IServiceProvider serviceProvider, IOptimaConfiguration optimaConfiguration, IOptimaApplication optimaApplication)
        {
            _optimaConfiguration = optimaConfiguration;
            _optimaApplication = optimaApplication;

            // GetService returns null when no provider is registered, which makes
            // GetBaseExchangeDirectory fall back to configuration.
            _optimaExchangeDirectoryProvider = serviceProvider
                .GetService<IExchangeDirectoryProvider>();
        }
        public string GetBaseExchangeDirectory()
        {
            if (_optimaExchangeDirectoryProvider != null)
            {
                // The provider's path is returned as is, without the trailing-separator handling
                // applied below.
                return _optimaExchangeDirectoryProvider.GetExchangeDirectory();
            }

            var value = _optimaConfiguration.GetValueOrDefault<string>("eDeklaracjeKatalogWymiany");

            if (string.IsNullOrEmpty(value))
            {
                return "C:\\";
            }

            // Ensures a trailing separator, so "D:\Exchange" becomes "D:\Exchange\".
            if (!value.EndsWith("\\") && !value.EndsWith("/"))
            {
                return value + "\\";
            }

            return value;
        }

        public string GetSafeCompanyFolderName()
        {
            char[] invalidPathChars = Path.GetInvalidFileNameChars();
            // Each invalid character becomes '_', so a name "A/B" yields "A_B".
            return new string(_optimaApplication.GetCompanyDatabaseName().Select(c => invalidPathChars.Contains(c) ? '_' : c).ToArray());
        }
    }
}
