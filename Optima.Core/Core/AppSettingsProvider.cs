/*
 * Reads the KSeFTest app setting; only the exact lowercase string true counts as test mode.
 */
using System.Configuration;

namespace Optima.Core
{
    public class AppSettingsProvider : IAppSettingsProvider
    {
        public bool IsKsefTest()
        {
            var ksef = ConfigurationManager.AppSettings["KSeFTest"];

            return !string.IsNullOrEmpty(ksef) && ksef == "true";
        }
    }
}
