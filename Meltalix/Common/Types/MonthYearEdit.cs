using DevExpress.XtraEditors;
using System;

namespace Common.Types
{
    /// <summary>
    /// A date editor for a month: FirstMonthDay and LastMonthDay bound the month of its date
    /// (DateTime.MinValue when none is set).
    /// </summary>
    public class MonthYearEdit : DateEdit
    {
        public DateTime FirstMonthDay => EditValue is DateTime d ? new DateTime(d.Year, d.Month, 1) : DateTime.MinValue;

        public DateTime LastMonthDay => EditValue is DateTime ? FirstMonthDay.AddMonths(1).AddDays(-1) : DateTime.MinValue;
    }
}
