using Optima.Results;
using CDNLib;

namespace Optima.Core.Abstractions.Progress
{
    /// <summary>
    /// Provides the ability to track the progress of a COM process.
    /// </summary>
    /// <remarks>
    /// Classes implementing this interface must also inherit the _IProgressEvents interface.
    /// </remarks>
    public interface IComProgress : _IProgressEvents
    {
        /// <summary>
        /// Flattens _IProgressEvents provided events by <see cref="TaskGroup">group</see>,
        /// with the intention of facilitating categorization and further processing based on group context.
        /// </summary>
        /// <returns>The flattened results (the <see cref="OptimaLogs.BackgroundProcesses"/> is always empty / DISREGARD).</returns>
        OptimaLogs FlattenIntoOptimaLogs();
    }
}
