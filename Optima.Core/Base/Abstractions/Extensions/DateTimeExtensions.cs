/*
 * Converts DateTime values to SQL literals, day counts from a fixed base date, month ends and
 * nullable API values, with two sentinel dates meaning no date.
 */
using System;
using System.ComponentModel;

namespace Optima.Base.Abstractions.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Day zero for the day-count conversions, so 1800-12-29 maps to 1.
        /// </summary>
        private static readonly DateTime ClarionBaseDate = new DateTime(1800, 12, 28, 0, 0, 0, DateTimeKind.Utc);
        public static readonly DateTime NullDateTime = new DateTime(1899, 12, 30, 0, 0, 0, DateTimeKind.Utc);
        public static readonly DateTime DefaultMinValue = new DateTime(1900, 1, 2, 0, 0, 0, DateTimeKind.Utc);

        public static bool IsNullOrMinDate(this DateTime dateTime)
        {
            // Ticks are compared exactly, so a sentinel date with a time part does not match.
            return NullDateTime == dateTime || dateTime == DefaultMinValue;
        }

        [Localizable(false)]
        public static string ToSql(this DateTime dateTime)
        {
            // Style 120 reads yyyy-mm-dd hh:mi:ss, and the time is always written as midnight.
            return string.Format("Convert(DATETIME,'{0}-{1}-{2} 00:00:00',120)",
                dateTime.Year, dateTime.Month.ToString("00"), dateTime.Day.ToString("00"));
        }

        public static DateTime EndOfMonth(this DateTime dateTime, bool endOfDay = true)
        {
            // Always Utc; any day in February 2024 gives 2024-02-29 23:59:59.
            return endOfDay
                ? new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month), 23, 59, 59, DateTimeKind.Utc)
                : new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month), 0, 0, 0, DateTimeKind.Utc);
        }

        public static decimal ToClarionDate(this DateTime dateTime)
        {
            // Counts whole days only: 1801-01-01 12:00 gives 4.
            return dateTime.Subtract(ClarionBaseDate).Days;
        }

        public static DateTime FromClarionDate(decimal clarionDate)
        {
            return ClarionBaseDate.AddDays((double)clarionDate);
        }

        public static DateTime? ToApiDate(this DateTime date)
        {
            // Only the date part is compared, so any time on 1899-12-30 yields null.
            return date.Date == NullDateTime.Date ? new DateTime?() : date;
        }

        public static DateTime? ToApiDate(this DateTime? date)
        {
            return date.HasValue ? ToApiDate(date.Value) : new DateTime?();
        }
    }
}
