namespace Optima.Core.Common;

/// <summary>
/// Holds two inclusive bounds; nothing requires From to be at or before To, and a reversed range
/// yields empty month lists.
/// </summary>
public class YearMonthRange
{
    /// <summary>
    /// The left bound of range boundaries. Inclusive - first month from range.
    /// </summary>
    public YearMonth From { get; }

    /// <summary>
    /// The right bound of range boundaries. Inclusive - last month from range.
    /// </summary>
    public YearMonth To { get; }

    /// <summary>
    /// Creates a new instance of year-month range. From and to values are inclusive.
    /// </summary>
    /// <param name="from">Value of first year-month pair that should belong to the range.</param>
    /// <param name="to">Value of last year-month pair that should belong to the range.</param>
    public YearMonthRange( YearMonth from, YearMonth to )
    {
        From = from;
        To = to;
    }

    /// <summary>
    /// Generates a list of year-month pairs based on <see cref="From"></see> and <see cref="To"></see> boundaries. Dates are arranged in ascending order on the underlying list. 
    /// </summary>
    /// <returns>List of all year-month pairs accounted with <see cref="From"></see> and <see cref="To"></see> boundaries. Excludes last month.</returns>
    public List<YearMonth> GetMonthsExcludingEndOfRange()
    {
        var months = new List<YearMonth>();

        // With From equal to To this returns an empty list; 2023.11 to 2024.02 gives November,
        // December and January.
        for ( var current = From; current < To; current = current.WithAddedMonths( 1 ) )
            months.Add( current );

        return months;
    }

    /// <summary>
    /// Generates a list of year-month pairs based on <see cref="From"></see> and <see cref="To"></see> boundaries. Dates are arranged in ascending order on the underlying list. 
    /// </summary>
    /// <returns>List of all year-month pairs accounted with <see cref="From"></see> and <see cref="To"></see> boundaries. Includes all months from <see cref="From">left bound</see> to <see cref="To">right bound</see>.</returns>
    public List<YearMonth> GetMonthsIncludingEndOfRange()
    {
        var months = new List<YearMonth>();

        // Each step goes through AddMonths, so December rolls over to January of the next year
        // instead of producing month 13.
        for ( var current = From; current <= To; current = current.WithAddedMonths( 1 ) )
            months.Add( current );

        return months;
    }
}
