using System.Linq;

namespace Optima.Core.KSeF.Imports.Utilities
{
    /// <summary>
    /// Text clean-up for identifiers read from downloaded invoices.
    /// </summary>
    public static class StringNormalizer
    {
        /// <summary>
        /// Trims the text; null, empty or blank text gives null, so callers can fall back with ??.
        /// </summary>
        public static string Normalize(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        /// <summary>
        /// The two-letter country prefix of a tax number ("DE123456789" gives "DE"); a number
        /// without a prefix, or no number, gives an empty string.
        /// </summary>
        public static string ExtractCountryCode(string taxNumber)
        {
            var value = Normalize(taxNumber);
            if (value == null || value.Length < 2 || !value.Take(2).All(char.IsLetter))
            {
                return string.Empty;
            }

            return value.Substring(0, 2).ToUpperInvariant();
        }
    }
}
