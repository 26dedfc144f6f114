namespace Common.Enova.Dialogs
{
    using Meltalix.Data.Items;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The module's sign-in to enova: the database, operator and password, plus the working VAT
    /// period, the dates of the scans to list and the working options, handed back in
    /// DialogItemResult after OK.
    /// </summary>
    public class LoginEnovaDialog : LoginEnovaBaseDialog
    {
        private readonly DateTimePicker okresEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = "MM.yyyy" };
        private readonly DateTimePicker dataOdEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short, Value = DateTime.Today.AddMonths(-1) };
        private readonly DateTimePicker dataDoEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly CheckBox trybPoprawianiaCheck = new CheckBox { Dock = DockStyle.Top, Text = "Tryb poprawiania" };
        private readonly CheckBox fasterInputCheck = new CheckBox { Dock = DockStyle.Top, Text = "Szybkie wprowadzanie" };
        private readonly CheckBox eodCheck = new CheckBox { Dock = DockStyle.Top, Text = "EOD" };
        private readonly CheckBox niezatwierdzoneCheck = new CheckBox { Dock = DockStyle.Top, Text = "Tylko niezatwierdzone" };

        public LoginEnovaDialog()
        {
            ClientSize = new System.Drawing.Size(420, 420);
            AddField("Okres roboczy:", okresEdit);
            AddField("Skany od:", dataOdEdit);
            AddField("Skany do:", dataDoEdit);
            AddField(null, trybPoprawianiaCheck);
            AddField(null, fasterInputCheck);
            AddField(null, eodCheck);
            AddField(null, niezatwierdzoneCheck);
        }

        /// <summary>
        /// Signs in, then hands back the options; the working period is the first day of its month.
        /// </summary>
        protected override void OnOkClick()
        {
            base.OnOkClick();
            DialogItemResult = new LoginFkDialogResult
            {
                ProgramFK = Program,
                OkresRoboczy = new DateTime(okresEdit.Value.Year, okresEdit.Value.Month, 1),
                DataOd = dataOdEdit.Value.Date,
                DataDo = dataDoEdit.Value.Date,
                TrybPoprawiania = trybPoprawianiaCheck.Checked,
                FasterInput = fasterInputCheck.Checked,
                EodMode = eodCheck.Checked,
                Niezatwierdzone = niezatwierdzoneCheck.Checked
            };
        }
    }
}
