/*
 * Returns the machine's current local date and local date-time through IDateTimeProvider.
 */
using Optima.Core.Abstractions;
using System;

namespace Optima.Core.Services
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Today => DateTime.Today;

        public DateTime Now => DateTime.Now;
    }
}
