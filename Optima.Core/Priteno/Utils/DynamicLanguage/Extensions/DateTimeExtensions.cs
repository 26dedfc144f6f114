/*
 * Converts between DateTime values and whole-day counts from one fixed base date, and formats
 * dates as short date strings.
 */
using System;

namespace Priteno.Utils.DynamicLanguage.Extensions
{
    internal static class DateTimeExtensions
    {
        public static int ToLegacyDate(this DateTime date)
        {
            // Days drops the time of day, and dates before the base date give negative counts.
            return date.Subtract(new DateTime(1800, 12, 28)).Days;
        }

        public static DateTime ToDateTimeFromClarion(this int value)
        {
            DateTime baseTime = new DateTime(1800, 12, 28, 0, 0, 0);
            // A value of 0 returns the base date itself, and 1 returns the following day.
            return baseTime.AddDays(value);
        }

        public static string ToDateString(this DateTime dateTime)
        {
            return dateTime.ToString("d");
        }
    }
}
