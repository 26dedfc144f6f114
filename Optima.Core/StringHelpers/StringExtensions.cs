/*
 * Adds substring helpers that clamp out-of-range arguments to an empty or shortened result instead
 * of throwing. It also adds a replace that leaves the last occurrence of a value untouched.
 */
using System;
using System.Text;

namespace StringHelpers
{
    internal static class StringExtensions
    {
        /// <summary>
        /// "abc".Sub(1, 10) gives "bc". A start equal to the length gives an empty string, and a
        /// start past it or any negative argument also returns empty.
        /// </summary>
        public static string Sub(this string str, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(str) || startIndex < 0 || length < 0)
            {
                return string.Empty;
            }

            int length2 = str.Length;
            if (startIndex > length2)
            {
                return string.Empty;
            }

            if (startIndex + length > length2)
            {
                return str.Substring(startIndex, length2 - startIndex);
            }

            return str.Substring(startIndex, length);
        }

        public static string Sub(this string str, int startIndex)
        {
            if (!string.IsNullOrEmpty(str))
            {
                return str.Sub(startIndex, str.Length - startIndex);
            }

            return string.Empty;
        }

        public static string ReplaceAllButLast(this string text, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            int index = text.LastIndexOf(oldValue, StringComparison.InvariantCulture);
            if (index < 0)
            {
                return text;
            }
            // Replacement is limited to the text before the last match, so removing "," from
            // "1,234,5" gives "1234,5".
            return new StringBuilder(text).Replace(oldValue, newValue, 0, index).ToString();
        }
    }
}
