/*
 * Loosely converts arbitrary objects to int and bool, treating null, DBNull and blank text as zero
 * or false. ToBoolean falls back to ToInteger, which uses ReplaceAllButLast to normalize number
 * separators before parsing.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Priteno.Utils.DynamicLanguage.Extensions
{
    internal static class ObjectExtensions
    {
        public static bool In<T>(this T val, params T[] values)
        {
            // Membership is tested with the default equality comparer for T.
            return values.Contains(val);
        }

        public static bool ToBoolean(this object source)
        {
            if (source == null || source is DBNull)
            {
                return false;
            }

            var str_val = source.ToString();

            if (string.IsNullOrWhiteSpace(str_val))
            {
                return false;
            }

            if (((str_val ?? "").Trim().ToLower() == "true"))
            {
                return true;
            }

            // Non-numeric text such as "false" fails to parse in ToInteger, returns 0 and so
            // yields false.
            return str_val.ToInteger() != 0;
        }

        public static int ToInteger(this object source)
        {
            if (source == null || source is DBNull)
            {
                return 0;
            }

            int res = 0;
            var str_val = source.ToString();

            if (string.IsNullOrEmpty(str_val))
            {
                return 0;
            }

            // Commas and points are mapped to the current culture's decimal separator, and only
            // the last one is kept as the decimal point; with a point culture, "2,5" becomes
            // "2.5".
            var separatorDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            if (separatorDecimal.Equals("."))
            {
                str_val = str_val.ReplaceAllButLast(",","");
                str_val = str_val.Replace(",", ".");
            }
            else if (separatorDecimal.Equals(","))
            {
                str_val = str_val.ReplaceAllButLast(".","");
                str_val = str_val.Replace(".", ",");
            }

            if (str_val.Contains(separatorDecimal))
            {
                decimal dresult;
                decimal.TryParse(str_val, out dresult);
                // Math.Round rounds halves to even, so "2.5" gives 2 and "3.5" gives 4. A failed
                // parse leaves 0, and values outside the int range make Convert.ToInt32 throw.
                res = Convert.ToInt32(Math.Round(dresult));
            }
            else
            {
                int.TryParse(str_val, out res);
            }

            return res;
        }

        public static bool IsInteger(this object value)
        {
            // Only exact boxed short, int and long values count, so byte or uint values return
            // false.
            return value != null && value.GetType().In(typeof(short), typeof(int), typeof(long));
        }
    }
}
