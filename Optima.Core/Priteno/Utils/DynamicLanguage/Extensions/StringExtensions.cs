/*
 * Provides substring helpers that tolerate out-of-range bounds by returning empty or truncated
 * strings instead of throwing. Also provides a replace that leaves the final occurrence of a
 * pattern untouched.
 */
using System;
using System.Text;

namespace Priteno.Utils.DynamicLanguage.Extensions
{
    internal static class StringExtensions
    {
        public static string Sub(this string str, int startIndex, int length)
        {
            if (String.IsNullOrEmpty(str) || startIndex < 0 || length < 0)
                return string.Empty;

            int strLength = str.Length;

            if (startIndex > strLength)
                return string.Empty;

            // Lengths that overrun the string are clipped, so "abcdef".Sub(4, 10) gives "ef".
            if (startIndex + length > strLength)
                return str.Substring(startIndex, strLength - startIndex);

            return str.Substring(startIndex, length);
        }

        public static string Sub(this string str, int startIndex)
        {
            // A start past the end produces a negative length, so the result is empty.
            return !string.IsNullOrEmpty(str) ? str.Sub(startIndex, str.Length - startIndex) : string.Empty;
        }

        public static string ReplaceAllButLast(this string str, string toReplace, string newValue)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            int index = str.LastIndexOf(toReplace, StringComparison.InvariantCulture);
            if (index < 0)
                return str;

            // Limiting the replace to the first index characters excludes the last match. Removing
            // "," from "1,234,5" gives "1234,5".
            return new StringBuilder(str).Replace(toReplace, newValue, 0, index).ToString();
        }

    }
}
