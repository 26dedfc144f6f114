namespace Optima.Core.HrPayroll.Calendars.Holidays.Insert
{
    /// <summary>
    /// Inserts holidays into the calendars. AddHrPayrollServices registers it; no present code calls a member of it, so it
    /// holds none yet.
    /// </summary>
    public class InsertHolidaysManager
    {
    }
}
