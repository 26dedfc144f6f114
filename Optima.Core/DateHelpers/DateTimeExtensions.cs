/*
 * Maps dates to whole-day counts from one fixed base date and back, and formats dates with the
 * current culture's short date pattern.
 */
using System;

namespace DateHelpers
{
    internal static class DateTimeExtensions
    {
        public static int ToDayNumber(this DateTime date)
        {
            // The Days property truncates the time of day, so ToDateTime always returns a
            // midnight.
            return (date - new DateTime(1800, 12, 28)).Days;
        }

        public static DateTime ToDateTime(this int dayNumber)
        {
            DateTime dateTime = new DateTime(1800, 12, 28, 0, 0, 0);
            return dateTime.AddDays(dayNumber);
        }

        public static string ToShortDateString(this DateTime date)
        {
            return date.ToString("d");
        }
    }
}
