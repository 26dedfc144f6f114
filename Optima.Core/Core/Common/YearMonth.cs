namespace Optima.Core.Common;

/// <summary>
/// Represents an year month pair.
/// </summary>
public readonly struct YearMonth : IEquatable<YearMonth>
{
    /// <summary>
    /// A <see cref="int">number</see> representing the year.
    /// </summary>
    public int Year { get; }

    /// <summary>
    /// A <see cref="int">number</see> representing the month. Defined in range <c>[1,12]</c>.
    /// </summary>
    public int Month { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="YearMonth">structure</see>.
    /// </summary>
    /// <param name="dateTime">Year and month will be taken from this date.</param>
    public YearMonth( DateTime dateTime )
    {
        // DateTime always has a year of at least 1 and a month in [1,12], so the check that
        // follows never throws here.
        Year = dateTime.Year;
        Month = dateTime.Month;

        ValidateArguments( Year, Month );
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="YearMonth">structure</see>.
    /// </summary>
    /// <param name="year">A value of <c>0</c> or above.</param>
    /// <param name="month">A value in range <c>[1,12]</c>. May be <c>0</c> only when <paramref name="year"/> is also <c>0</c> and <paramref name="allowZeroValues"/> is set to <see langword="true"/>.</param>
    /// <param name="allowZeroValues">Indicates whether <paramref name="year"/> and <paramref name="month"/> may both be set to <c>0</c> at once. Defaults to <see langword="false"/>.</param>
    /// <exception cref="ArgumentOutOfRangeException">Is thrown when <paramref name="year"/> is below <c>0</c> or when <paramref name="month"/> is not in range <c>[1,12]</c>, unless both are <c>0</c> and <paramref name="allowZeroValues"/> is set to <see langword="true"/>.</exception>
    public YearMonth( int year, int month, bool allowZeroValues = false )
    {
        // Both fields are set before the zero check so that the allowed (0,0) value still stores
        // zeros and returns early without validation.
        Year = year;
        Month = month;

        // The exception covers only both parts being zero together; year 0 with month 5 passes
        // validation, while year 2023 with month 0 throws.
        if ( allowZeroValues && year == 0 && month == 0 )
            return;

        ValidateArguments( Year, Month );
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="YearMonth">structure</see>.
    /// </summary>
    /// <param name="yearAndMonth">Composite <see cref="int">number</see> where the 4 leftmost digits of the number (as for example 2023) represent the year, and the 2 rightmost digits (as for example 12) represent the month. Deconstructs into year and month parts.</param>
    public YearMonth( int yearAndMonth )
    {
        // Integer division splits the composite value, e.g. 202312 gives year 2023 and month 12;
        // 202313 gives month 13 and throws.
        Year = yearAndMonth / 100;
        Month = yearAndMonth % 100;

        // No check on digit count, so 512 becomes year 5 and month 12 rather than being rejected.
        ValidateArguments( Year, Month );
    }

    /// <summary>
    /// Creates a copy of <see cref="YearMonth">structure</see> with <paramref name="years"/> added to current <see cref="Year">year</see>.
    /// </summary>
    /// <param name="years">An <see cref="int">number</see> representing years to add. Can be negative.</param>
    /// <returns>A copy of current instance with sum of current <see cref="Year">year</see> and given <paramref name="years"/>.</returns>
    public YearMonth WithAddedYears( int years ) => new(Year + years, Month, false);

    /// <summary>
    /// Creates a copy of <see cref="YearMonth">structure</see> with <paramref name="months"/> added to current <see cref="Month">month</see>.
    /// </summary>
    /// <param name="months">An <see cref="int">number</see> representing month to add. Can be negative.</param>
    /// <returns>A copy of current instance with sum of current <see cref="Month">month</see> and given <paramref name="months"/>.</returns>
    public YearMonth WithAddedMonths( int months ) => new(AsStartOfMonthDateTime().AddMonths( months ));

    /// <summary>
    /// Converts current <see cref="YearMonth">structure</see> into a composite <see cref="int">number</see> - see <see cref="YearMonth(int)"/> for format details.
    /// </summary>
    /// <returns>A composite number representing year and month.</returns>
    public int AsInt()
    {
        // Multiplying by 100 keeps the int ordered chronologically, so 2023.12 (202312) sorts
        // before 2024.01 (202401); every comparison operator relies on this.
        return Year * 100 + Month;
    }

    /// <summary>
    /// Generates a date for the first day of month represented by current <see cref="YearMonth">structure</see>. A <see cref="DateTime.Kind">kind</see> of generated <see cref="DateTime">date</see> is equal to <see cref="DateTimeKind.Utc">UTC</see>.
    /// </summary>
    /// <returns>A <see cref="DateTime">date</see> representing the start of month represented by current instance of <see cref="YearMonth">structure</see>.</returns>
    public DateTime AsStartOfMonthDateTime()
    {
        // Throws for a year of 0, including the (0,0) value allowed by the constructor, because
        // DateTime has no year 0.
        return new DateTime( Year, Month, 1, 0, 0, 0, DateTimeKind.Utc );
    }

    /// <summary>
    /// Generates a date for the last day of month represented by current <see cref="YearMonth">structure</see>. A <see cref="DateTime.Kind">kind</see> of generated <see cref="DateTime">date</see> is equal to <see cref="DateTimeKind.Utc">UTC</see>.
    /// </summary>
    /// <returns>A <see cref="DateTime">date</see> representing the end of month represented by current instance of <see cref="YearMonth">structure</see>.</returns>
    public DateTime AsEndOfMonthDateTime()
    {
        // The end is the last millisecond of the last day, e.g. 2024.02 gives 29 February
        // 23:59:59.999 in a leap year.
        return new DateTime( Year, Month, DateTime.DaysInMonth( Year, Month ), 23, 59, 59, 999, DateTimeKind.Utc );
    }

    /// <summary>
    /// Provides a <see cref="int">number</see> of days in month represented by current <see cref="YearMonth">structure</see>.
    /// </summary>
    public int DaysInMonth => DateTime.DaysInMonth( Year, Month );

    /// <summary>
    /// Enables deconstruction of current <see cref="YearMonth">structure</see> instance into a <paramref name="year"/> and <paramref name="month"/> respectively.
    /// </summary>
    /// <param name="year">An <see cref="int">integer</see> value of <see cref="Year">year</see>.</param>
    /// <param name="month">An <see cref="int">integer</see> value of <see cref="Month">month</see>.</param>
    /// <example>
    /// <![CDATA[ var (year, month) = currentInstance; ]]>
    /// </example>
    public void Deconstruct( out int year, out int month )
    {
        year = Year;
        month = Month;
    }

    /// <summary>
    /// Provides a <see cref="string">textual representation</see> of current instance of <see cref="YearMonth">structure</see>.
    /// </summary>
    /// <returns>A string with <see cref="Year">year</see>, then dot, and <see cref="Month">month</see> as 2 digits representation. Example: <c>2023.02</c>.</returns>
    public override string ToString()
    {
        // The month is padded to two digits while the year is not, so year 5 month 3 prints as
        // 5.03.
        return $"{Year}.{Month:00}";
    }

    /// <summary>
    /// Checks if two objects are equal (if other is of type <see cref="YearMonth">structure</see>) and performs appropriate equality only in such case.
    /// </summary>
    /// <param name="other">Other object.</param>
    /// <returns><see langword="true"/> when other object is of correct type and when <see cref="AsInt()">transformed values</see> of current instance is equal to other instance. <see langword="false"/> otherwise.</returns>
    /// <remarks>If given <paramref name="other"/> object is not of type <see cref="YearMonth">structure</see> then this method does not even perform equality comparison. It simply returns <see langword="false"/>.</remarks>
    public override bool Equals( object? other )
    {
        if ( other is YearMonth yearMonth )
            return Equals( yearMonth );

        return false;
    }

    /// <summary>
    /// Checks if <see cref="AsInt()">transformed value</see> of current instance is equal to other instance.
    /// </summary>
    /// <param name="other">Other object.</param>
    /// <returns><see langword="true"/> when <see cref="AsInt()">transformed values</see> of current instance is equal to other instance. <see langword="false"/> otherwise.</returns>
    public bool Equals( YearMonth other )
    {
        // Equality uses the composite int, which matches field-wise equality because Month is
        // always below 100 after validation or zero.
        return AsInt() == other.AsInt();
    }

    /// <summary>
    /// Provides hashcode for current instance, based on current instance's <see cref="AsInt()">transformed values</see>.
    /// </summary>
    /// <returns>A <see cref="int">hashcode</see> based on current instance <see cref="AsInt()">transformed values</see>.</returns>
    public override int GetHashCode()
    {
        return AsInt().GetHashCode();
    }

    /// <summary>
    /// Performs an equality comparison of given pair of instances of <see cref="YearMonth">structure</see>.
    /// </summary>
    /// <param name="left">First instance.</param>
    /// <param name="right">Second instance.</param>
    /// <returns><see langword="true"/> when <see cref="AsInt()">transformed values</see> of left instance is equal to transformed values of right instance. <see langword="false"/> otherwise.</returns>
    public static bool operator ==( YearMonth left, YearMonth right )
    {
        return left.AsInt() == right.AsInt();
    }

    /// <summary>
    /// Performs an inequality comparison of given pair of instances of <see cref="YearMonth">structure</see>.
    /// </summary>
    /// <param name="left">First instance.</param>
    /// <param name="right">Second instance.</param>
    /// <returns><see langword="true"/> when <see cref="AsInt()">transformed values</see> of left instance is not equal to transformed values of right instance. <see langword="false"/> otherwise.</returns>
    public static bool operator !=( YearMonth left, YearMonth right )
    {
        return !( left == right );
    }

    /// <summary>
    /// Performs a <see langword="less"/> operation comparison on <see cref="AsInt()">transformed values</see> of underlying <see cref="YearMonth">structures</see>.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>An result of comparison: <see langword="true"/> in case of less than, <see langword="false"/> otherwise.</returns>
    public static bool operator <( YearMonth left, YearMonth right )
    {
        return left.AsInt() < right.AsInt();
    }

    /// <summary>
    /// Performs a <see langword="less or equal"/> operation comparison on <see cref="AsInt()">transformed values</see> of underlying <see cref="YearMonth">structures</see>.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>An result of comparison: <see langword="true"/> in case of less than or equal to, <see langword="false"/> otherwise.</returns>
    public static bool operator <=( YearMonth left, YearMonth right )
    {
        return left.AsInt() <= right.AsInt();
    }

    /// <summary>
    /// Performs a <see langword="greater"/> operation comparison on <see cref="AsInt()">transformed values</see> of underlying <see cref="YearMonth">structures</see>.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>An result of comparison: <see langword="true"/> in case of greater than, <see langword="false"/> otherwise.</returns>
    public static bool operator >( YearMonth left, YearMonth right )
    {
        return left.AsInt() > right.AsInt();
    }


    /// <summary>
    /// Performs a <see langword="greater or equal"/> operation comparison on <see cref="AsInt()">transformed values</see> of underlying <see cref="YearMonth">structures</see>.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>An result of comparison: <see langword="true"/> in case of greater or equal to, <see langword="false"/> otherwise.</returns>
    public static bool operator >=( YearMonth left, YearMonth right )
    {
        return left.AsInt() >= right.AsInt();
    }

    /// <summary>
    /// Month is checked before year, so when both are out of range the month error is the one
    /// reported.
    /// </summary>
    private static void ValidateArguments( int year, int month )
    {
        if ( month is < 1 or > 12 )
            throw new ArgumentOutOfRangeException( nameof(month), $"Month should be in range [{1}; {12}], was {month}" );

        if ( year < 0 )
            throw new ArgumentOutOfRangeException( nameof(year), $"Year should be greater or equal to {0}, was {year}" );
    }
}
