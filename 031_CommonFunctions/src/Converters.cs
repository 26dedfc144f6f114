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
