using JetBrains.Annotations;
using Optima.Results.Messages.Abstraction;

namespace Optima.Results.Abstraction
{
    /// <summary>
    /// Kept for existing callers of OptimaLogs; new code should use OptimaResult per the
    /// obsolete message.
    /// </summary>
    [PublicAPI]
    [System.Obsolete("The service is based on OptimaLogs functionality, which will be replaced by OptimaResult")]
    public interface IOptimaLogsService
    {
        void Add(OptimaLogs pritenoResult);
        /// <summary>
        /// Same as Add but intended to skip entries already present.
        /// </summary>
        void AddWithDeduplication(OptimaLogs pritenoResult);
        void Add(OptimaResultMessageBase pritenoResultResultMessageBase);
        OptimaLogs With(OptimaResultMessageBase pritenoResultResultMessageBase);
        OptimaLogs GetLogs();
    }
}
