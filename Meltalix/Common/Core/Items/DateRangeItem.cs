using System;

namespace Common.Core.Items
{
    /// <summary>
    /// A range of days, both ends included.
    /// </summary>
    public class DateRangeItem
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
