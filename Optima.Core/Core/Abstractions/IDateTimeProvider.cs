/*
 * Exposes today's date and the current moment as two read-only properties.
 */
namespace Optima.Core.Abstractions
{
    public interface IDateTimeProvider
    {
        DateTime Today { get; }

        DateTime Now { get; }
    }
}
