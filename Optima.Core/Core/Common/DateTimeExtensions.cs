/*
 * Converts between DateTime and Clarion-style day numbers counted from 1800-12-28, recognises two
 * sentinel dates, and builds SQL date literals.
 */
using System;
using System.ComponentModel;

namespace Optima.Core.Common;

public static class DateTimeExtensions
{
    /// <summary>
    /// Day zero for both ToClarionDate and FromClarionDate.
    /// </summary>
    private static readonly DateTime clarionEpochDateTime = new(1800, 12, 28, 0, 0, 0, DateTimeKind.Utc);

    public static readonly DateTime NullDateTime = new(1899, 12, 30, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// IsNullOrMinDate treats both this and NullDateTime as no value; DateTime equality compares
    /// ticks and ignores Kind.
    /// </summary>
    public static readonly DateTime DefaultMinValue = new(1900, 1, 2, 0, 0, 0, DateTimeKind.Utc);

    public static bool IsNullOrMinDate(this DateTime dateTime)
    {
        return NullDateTime == dateTime || dateTime == DefaultMinValue;
    }

    [Localizable(false)]
    public static string ToSql(this DateTime dateTime)
    {
        // Only the date part is emitted, with two-digit month and day, and style 120 tells SQL
        // Server to parse yyyy-mm-dd hh:mi:ss.
        return $"Convert(DATETIME,'{dateTime.Year}-{dateTime.Month:00}-{dateTime.Day:00} 00:00:00',120)";
    }

    /// <summary>
    /// The result is always marked UTC whatever the input's Kind, and the late variant stops at
    /// 23:59:59 with no milliseconds.
    /// </summary>
    public static DateTime EndOfMonth(this DateTime dateTime, bool endOfDay = true)
    {
        // last day of the month
        return endOfDay
            ? new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month), 23, 59, 59, DateTimeKind.Utc)
            : new DateTime(dateTime.Year, dateTime.Month, DateTime.DaysInMonth(dateTime.Year, dateTime.Month), 0, 0, 0, DateTimeKind.Utc);
    }

    public static decimal ToClarionDate(this DateTime dateTime)
    {
        // TimeSpan.Days drops the time of day: 1800-12-30 15:00 gives 2.
        return dateTime.Subtract(clarionEpochDateTime).Days;
    }

    public static DateTime FromClarionDate(decimal clarionDate)
    {
        // A fraction becomes a time of day: 2.5 gives 1800-12-30 12:00 UTC.
        return clarionEpochDateTime.AddDays((double)clarionDate);
    }
}
