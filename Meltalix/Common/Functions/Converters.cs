using Newtonsoft.Json;
using System;
using System.Globalization;

namespace Common.Functions
{
    /// <summary>
    /// Conversions of values sent to and read from the accounting programs' services.
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// A date as yyyy-MM-dd, e.g. 2024-03-01.
        /// </summary>
        public static string DateToString(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date written as yyyy-MM-dd (or as the machine writes dates).
        /// </summary>
        public static DateTime StringToDate(this string text)
        {
            return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Parse(text);
        }

        /// <summary>
        /// A date read from text; text that is no date gives false and the first day of the current
        /// month.
        /// </summary>
        public static bool ParseDateFirstMonthDay(this string text, out DateTime date)
        {
            if (DateTime.TryParseExact(text, new[] { "yyyy-MM-dd", "dd-MM-yyyy", "dd.MM.yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || DateTime.TryParse(text, out date))
                return true;
            date = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            return false;
        }

        /// <summary>
        /// A date as the accounting host keeps it in text: days since 28 December 1800, e.g.
        /// 2024-01-01 gives 81453.
        /// </summary>
        public static int ToLegacyDate(this DateTime date)
        {
            return (date.Date - new DateTime(1800, 12, 28)).Days;
        }

        /// <summary>
        /// An amount typed with a comma or a dot as the decimal mark, e.g. "123,40" or "123.40";
        /// false when the text is no amount.
        /// </summary>
        public static bool DecimalTryParse(string text, out decimal value)
        {
            return decimal.TryParse((text ?? string.Empty).Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// An amount read as DecimalTryParse reads it; text that is no amount gives 0.
        /// </summary>
        public static decimal StringToDecimal(this string text)
        {
            return DecimalTryParse(text, out var value) ? value : 0;
        }

        /// <summary>
        /// An amount in the given format, with a dot as the decimal mark, e.g. 4.3 in "n4" gives "4.3000".
        /// </summary>
        public static string DecimalToString(this decimal value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An amount in hundredths, e.g. 12.34 gives 1234.
        /// </summary>
        public static long DecimalToLong(decimal value)
        {
            return (long)Math.Round(value * 100M, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// An amount kept in hundredths back as a decimal, e.g. 1234 gives 12.34.
        /// </summary>
        public static decimal LongToDecimal(this long value)
        {
            return value / 100M;
        }

        /// <summary>
        /// A copy of the object as another type, property by property through JSON; properties
        /// the target lacks are dropped, those the source lacks keep the target's defaults.
        /// </summary>
        public static T As<T>(this object value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }
    }
}
