using JetBrains.Annotations;
using Priteno.Results.Messages.Abstraction;

namespace Priteno.Results.Abstraction
{
    /// <summary>
    /// Kept for existing callers of PritenoLogs; new code should use PritenoResult per the
    /// obsolete message.
    /// </summary>
    [PublicAPI]
    [System.Obsolete("The service is based on PritenoLogs functionality, which will be replaced by PritenoResult")]
    public interface IPritenoLogsService
    {
        void Add(PritenoLogs pritenoResult);
        /// <summary>
        /// Same as Add but intended to skip entries already present.
        /// </summary>
        void AddWithDeduplication(PritenoLogs pritenoResult);
        void Add(PritenoResultMessageBase pritenoResultResultMessageBase);
        PritenoLogs With(PritenoResultMessageBase pritenoResultResultMessageBase);
        PritenoLogs GetLogs();
    }
}
