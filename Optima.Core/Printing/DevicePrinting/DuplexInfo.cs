namespace Optima.Printing.DevicePrinting
{
    /// <summary>
    /// Representation of supported duplex modes in print engines.
    /// </summary>
    public enum DuplexInfo
    {
        /// <summary>
        /// The default duplex mode.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Simplex printing mode.
        /// </summary>
        Simplex = 1,
        /// <summary>
        /// Vertical duplex printing mode.
        /// </summary>
        Vertical = 2,
        /// <summary>
        /// Horizontal duplex printing mode.
        /// </summary>
        Horizontal = 3
    }
}
