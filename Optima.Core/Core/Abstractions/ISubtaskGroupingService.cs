namespace Optima.Core.Abstractions
{
    /// <summary>
    /// Extends this interface to allow adding messages to a dedicated logs group
    /// </summary>
    public interface ISubtaskGroupingService
    {
        /// <summary>
        /// Settable so that callers can redirect later messages into a named group.
        /// </summary>
        string GroupLabel { get; set; }
    }
}
