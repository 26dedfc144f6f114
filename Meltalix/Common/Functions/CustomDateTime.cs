using System;

namespace Common.Functions
{
    /// <summary>
    /// Month and day boundaries of a date.
    /// </summary>
    public static class CustomDateTime
    {
        public static DateTime FirstMonthDay(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime LastMonthDay(DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        /// <summary>
        /// The last second of the date's day.
        /// </summary>
        public static DateTime EndDay(DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }
    }
}
