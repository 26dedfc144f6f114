/*
 * Fills named placeholders by their position rather than by their name. Each brace group becomes
 * the next index, so "{name} has {count}" turns into "{0} has {1}". A repeated name still takes a
 * new index and needs its own parameter.
 */
using System.Text.RegularExpressions;

namespace Optima.Core.Abstractions.Extensions
{
    public static class StringExtensions
    {
        public static string FormatNamed(this string format, params object?[] parameters)
        {
            const string pattern = @"\{[^}]+\}";
            // If matching takes longer than 100 ms, the regex throws, and the catch below handles
            // it.
            var regex = new Regex(pattern, RegexOptions.None, TimeSpan.FromMilliseconds(100));
            var index = 0;

            try
            {
                var converted = regex.Replace(format, match =>
                {
                    const string template = "{{{0}}}";
                    return string.Format(template, index++);
                });

                return string.Format(converted, parameters);
            }
            catch
            {
                return "ERROR WHILE FORMATTING MESSAGE";
            }
        }
    }
}
