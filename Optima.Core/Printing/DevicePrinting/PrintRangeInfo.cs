namespace Optima.Printing.DevicePrinting
{
    /// <summary>
    /// Represents the available printing range options.
    /// </summary>
    public enum PrintRangeInfo
    {
        /// <summary>
        /// Specifies that all pages should be printed.
        /// </summary>
        AllPages = 0,
        /// <summary>
        /// Specifies that only the selected pages should be printed.
        /// </summary>
        Selection = 1,
        /// <summary>
        /// Specifies that a specific range of pages should be printed.
        /// </summary>
        SomePages = 2,
        /// <summary>
        /// Specifies that only the current page should be printed.
        /// </summary>
        CurrentPage = 3
    }
}
