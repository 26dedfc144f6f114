/*
 * Connects a COM object's progress events to an IComProgress sink for as long as the helper lives.
 * Then it moves what the sink gathered into the shared logs service. The constructor advises
 * straight away. Dispose first flattens the sink's events into OptimaLogs and merges them with
 * deduplication, and only then unadvises. Wrap the helper in a using block, or the events are
 * never collected.
 */
using System.Text.Json;
using System.Reflection;
using Optima.Results;
using Optima.Results.Abstraction;
using Optima.Results.Messages;
using CDNLib;

namespace Optima.Core.Abstractions.Progress
{
    /// <summary>
    /// A helper class for advising COM objects implementing _IProgressEvents.
    /// </summary>
    /// <remarks>
    /// This class synchronizes the underlying object advising progress through the COM object implementing _IProgressEvents
    /// and the IComProgress object.
    /// </remarks>
    public sealed class ProgressAdvisingHelper : IDisposable
    {
        private readonly object _comObjectForAdvising;
        private readonly IComProgress _comProgress;
        private readonly IOptimaLogsService _optimaLogsService;

        public ProgressAdvisingHelper(object comObjectForAdvising, IComProgress comProgress,
            IOptimaLogsService optimaLogsService)
        {
            _comObjectForAdvising = comObjectForAdvising;
            _comProgress = comProgress;
            _optimaLogsService = optimaLogsService;
            // Events can reach the sink as soon as the constructor returns.
            AdviseProgress();
        }

        private void AdviseProgress()
        {
            // The method is looked up by name on the object's runtime type. If GetMethod finds
            // nothing, the null-conditional skips the call and the sink receives no events.
            _comObjectForAdvising.GetType().GetMethod("AdviseProgress")?.Invoke(_comObjectForAdvising, new object[] { _comProgress });
        }

        private void UnadviseProgress()
        {
            // The same lookup by name, called with no arguments. A missing method is skipped
            // without error.
            _comObjectForAdvising.GetType().GetMethod("UnAdviseProgress")?.Invoke(_comObjectForAdvising, Array.Empty<object>());
        }

        private void AddComBackgroundProcessesToOptimaLogs()
        {
            var comOptimaLogs = _comProgress.FlattenIntoOptimaLogs();
            _optimaLogsService.AddWithDeduplication(comOptimaLogs);
        }

        public void Dispose()
        {
            // Collection runs before unadvising, so events raised while the object was advised are
            // already in the sink when it is flattened.
            AddComBackgroundProcessesToOptimaLogs();
            UnadviseProgress();
        }
    }
}
