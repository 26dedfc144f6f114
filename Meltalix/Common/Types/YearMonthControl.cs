using DevExpress.XtraEditors;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Common.Types
{
    /// <summary>
    /// Picks a month (a VAT period): the month's first day, "yyyy-MM" text or the year and month as
    /// one number (2024 and 3 give 202403).
    /// </summary>
    public class YearMonthControl : XtraUserControl
    {
        private readonly DateTimePicker monthEdit = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM", ShowUpDown = true };

        public YearMonthControl()
        {
            Height = 24;
            Controls.Add(monthEdit);
        }

        public DateTime DataValue
        {
            get { return new DateTime(monthEdit.Value.Year, monthEdit.Value.Month, 1); }
            set { if (value >= monthEdit.MinDate) monthEdit.Value = new DateTime(value.Year, value.Month, 1); }
        }

        /// <summary>
        /// The month as "yyyy-MM"; text that is no such month (or a date) leaves it as it is.
        /// </summary>
        public string YearMonthString
        {
            get { return DataValue.ToString("yyyy-MM"); }
            set
            {
                if (DateTime.TryParseExact(value, "yyyy-MM", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) || DateTime.TryParse(value, out d))
                    DataValue = d;
            }
        }

        public int RokMiesiac => DataValue.Year * 100 + DataValue.Month;

        public bool ReadOnly
        {
            get { return !monthEdit.Enabled; }
            set { monthEdit.Enabled = !value; }
        }
    }
}
