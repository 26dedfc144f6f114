namespace Optima.Core.HrPayroll.Calendars
{
    /// <summary>
    /// Messages of the calendar services. AddHrPayrollServices registers it; no present code calls a member of it, so it
    /// holds none yet.
    /// </summary>
    public class CalendarResourcesWrapper
    {
    }
}
