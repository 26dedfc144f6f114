using System;

namespace Optima.Core.KSeF.Imports.Utilities
{
    /// <summary>
    /// Dates read from the service are stored in SQL Server datetime columns, which start at
    /// 1753-01-01; earlier dates (such as an unset DateTime) are not valid there.
    /// </summary>
    public static class DateValidator
    {
        private static readonly DateTime MinSqlDate = new DateTime(1753, 1, 1);

        public static bool IsValid(DateTime value)
        {
            return value >= MinSqlDate;
        }

        /// <summary>
        /// A valid date stays; a missing or invalid one gives null.
        /// </summary>
        public static DateTime? Normalize(DateTime? value)
        {
            return value.HasValue && IsValid(value.Value) ? value : null;
        }
    }
}
