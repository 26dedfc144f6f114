/*
 * Converts loosely typed values into bool and int, returning false or 0 for null, DBNull, empty or
 * unparsable text. It also checks membership in a set of values and whether a value is of an
 * integer type.
 */
using System;
using System.Globalization;
using System.Linq;
using StringHelpers;

namespace ObjectHelpers
{
    internal static class ObjectConversionExtensions
    {
        public static bool IsIn<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        /// <summary>
        /// Text equal to true after trimming, in any case, gives true. Other text goes through
        /// ToInt32, so "2" or "1.6" give true and "abc" gives false.
        /// </summary>
        public static bool ToBoolean(this object value)
        {
            if (value == null || value is DBNull)
            {
                return false;
            }

            string text = value.ToString();
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            if (string.Equals((text ?? "").Trim(), "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return text.ToInt32() != 0;
        }

        public static int ToInt32(this object value)
        {
            if (value == null || value is DBNull)
            {
                return 0;
            }

            int result = 0;
            string text = value.ToString();
            if (string.IsNullOrEmpty((text)))
            {
                return 0;
            }
            // Normalizes separators to the current culture. With '.' as separator, "1,234,5" keeps
            // only its last comma and becomes "1234.5", which parses to 1234.5 and rounds to even
            // as 1234. Cultures using another separator leave the text unchanged.
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (sep.Equals("."))
            {
                text = text.ReplaceAllButLast(",", "");
                text = text.Replace(",", ".");
            }
            else if (sep.Equals(","))
            {
                text = text.ReplaceAllButLast(".", "");
                text = text.Replace(".", ",");
            }
            if (text.Contains(sep))
            {
                decimal result2 = default(decimal);
                // A failed parse leaves 0. Values beyond the Int32 range make Convert.ToInt32
                // throw, whereas int.TryParse below yields 0 for them.
                decimal.TryParse(text, out result2);
                result = Convert.ToInt32(Math.Round(result2));
            }
            else
            {
                int.TryParse(text, out result);
            }

            return result;
        }

        /// <summary>
        /// Only exact short, int and long types match; byte, unsigned types and decimal return
        /// false.
        /// </summary>
        public static bool IsIntegerType(this object value)
        {
            if (value != null)
            {
                return value.GetType().IsIn(typeof(short), typeof(int), typeof(long));
            }

            return false;
        }
    }
}
