namespace Optima.Core.HrPayroll.Owners.ZusContributionManager
{
    /// <summary>
    /// Manages the owners' ZUS contributions. AddHrPayrollServices registers it; no present code calls a member of it, so it
    /// holds none yet.
    /// </summary>
    public class ZusContributionManager
    {
    }
}
