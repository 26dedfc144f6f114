using System;

namespace Common.Functions.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Hours and minutes, e.g. 08:05.
        /// </summary>
        public static string TimeSpanToGodzMin(this TimeSpan time)
        {
            // Hours are not capped at 24, so 26 h 5 min gives 26:05.
            return $"{(int)time.TotalHours:D2}:{time.Minutes:D2}";
        }
    }
}
