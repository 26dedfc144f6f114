namespace Optima.Base.Abstractions.License
{
    /// <summary>
    /// License plan type
    /// </summary>
    public enum LicensePlan
    {
        /// <summary>
        /// One-time purchase, no expiration
        /// </summary>
        Perpetual = 0,

        /// <summary>
        /// Time-limited license
        /// </summary>
        Subscription = 1,

        /// <summary>
        /// No paid plan
        /// </summary>
        Free = 2
    }
}
