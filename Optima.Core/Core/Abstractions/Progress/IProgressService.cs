namespace Optima.Core.Abstractions.Progress
{
    /// <summary>
    /// Service that provides advising for COM objects implementing _IProgressEvents.
    /// </summary>
    public interface IProgressService
    {
        /// <summary>
        /// The caller must dispose the returned helper to collect the logs and unadvise the COM
        /// object.
        /// </summary>
        ProgressAdvisingHelper AdviseComObject(object comObject);
    }
}
