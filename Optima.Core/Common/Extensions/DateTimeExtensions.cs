/*
 * Provides fixed UTC boundary dates, plus extensions that test a date against the two lower ones
 * and write a date as SQL text.
 */
using System;
using System.ComponentModel;

namespace Optima.Common.Extensions
{
	public static class DateTimeExtensions
	{
		public static readonly DateTime NullDateTime = new DateTime(1899, 12, 30, 0, 0, 0, DateTimeKind.Utc);
		public static readonly DateTime DefaultMinValue = new DateTime(1900, 1, 2, 0, 0, 0, DateTimeKind.Utc);
		public static readonly DateTime DefaultMaxValue = new DateTime(2100, 12, 30, 23, 59, 59, DateTimeKind.Utc);

		/// <summary>
		/// Needs an exact tick match, so a time of day other than midnight fails.
		/// </summary>
		public static bool IsNullOrMinDate(this DateTime dateTime)
		{
			return NullDateTime == dateTime || dateTime == DefaultMinValue;
		}

		[Localizable(false)]
		public static string ToSql(this DateTime dateTime)
		{
			// Style 120 parses yyyy-mm-dd hh:mi:ss, and the time is always written as midnight.
			return String.Format("Convert(DATETIME,'{0}-{1}-{2} 00:00:00',120)",
				dateTime.Year,
				dateTime.Month.ToString("00"),
				dateTime.Day.ToString("00"));
		}
	}
}
