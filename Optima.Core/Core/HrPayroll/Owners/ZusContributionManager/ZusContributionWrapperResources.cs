namespace Optima.Core.HrPayroll.Owners.ZusContributionManager
{
    /// <summary>
    /// Messages of the ZUS contribution manager. AddHrPayrollServices registers it; no present code calls a member of it, so it
    /// holds none yet.
    /// </summary>
    public class ZusContributionWrapperResources
    {
    }
}
