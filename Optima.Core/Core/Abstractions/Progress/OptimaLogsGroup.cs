using Optima.Results;

namespace Optima.Core.Abstractions.Progress
{
    /// <summary>
    /// Represents a pairing of a descriptive name with optima logs.
    /// </summary>
    public class OptimaLogsGroup
    {
        /// <summary>
        /// Both properties default to empty values rather than null, so consumers need no null
        /// checks.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        public OptimaLogs Result { get; set; } = OptimaLogs.Empty();
    }
}
