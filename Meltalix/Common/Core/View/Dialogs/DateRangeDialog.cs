using Common.Core.Items;
using Common.UI.Dialogs;
using System;
using System.Windows.Forms;

namespace Common.Core.View.Dialogs
{
    /// <summary>
    /// Asks for a range of days; DateRange holds it after OK.
    /// </summary>
    public class DateRangeDialog : BaseOkCancelDialog
    {
        private readonly DateTimePicker odEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker doEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };

        /// <summary>
        /// Null until OK.
        /// </summary>
        public DateRangeItem DateRange { get; private set; }

        public DateRangeDialog()
        {
            Text = "Zakres dat";
            ClientSize = new System.Drawing.Size(300, 160);
            // Added bottom to top, because later top-docked controls sit above earlier ones.
            mainPanel.Controls.Add(doEdit);
            mainPanel.Controls.Add(new Label { Text = "Do:", Dock = DockStyle.Top, Height = 18 });
            mainPanel.Controls.Add(odEdit);
            mainPanel.Controls.Add(new Label { Text = "Od:", Dock = DockStyle.Top, Height = 18 });
        }

        public void SetDefault(DateTime od, DateTime @do)
        {
            odEdit.Value = od;
            doEdit.Value = @do;
        }

        protected override bool IsFormValid()
        {
            m_ErrorProvider.ClearErrors();
            // Only days are compared, so the same day in both fields is a valid one-day range.
            if (odEdit.Value.Date > doEdit.Value.Date)
                m_ErrorProvider.SetError(doEdit, "Data do przed datą od");
            return !m_ErrorProvider.HasErrors;
        }

        protected override void OnOkClick()
        {
            // The time of day is dropped: From 3rd 14:20 to 5th gives Start 3rd 00:00 and End 5th
            // 00:00. End is the last day itself, not the day after it.
            DateRange = new DateRangeItem { Start = odEdit.Value.Date, End = doEdit.Value.Date };
            DialogResult = DialogResult.OK;
        }
    }
}
