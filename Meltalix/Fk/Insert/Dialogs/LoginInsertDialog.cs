namespace Fk.Insert.Dialogs
{
    using Meltalix.Data.Items;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The modules' sign-in to InsERT GT: besides the company, operator and password, the working
    /// month, the date range of the documents listed and the options of the working session,
    /// handed back in DialogItemResult after OK.
    /// </summary>
    public class LoginInsertDialog : LoginInsertBaseDialog
    {
        /// <summary>
        /// MM.yyyy shows only the month and year; OnOkClick drops the day again.
        /// </summary>
        private readonly DateTimePicker okresEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = "MM.yyyy" };
        private readonly DateTimePicker dataOdEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dataDoEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly CheckBox trybPoprawianiaCheck = new CheckBox { Text = "Tryb poprawiania", Dock = DockStyle.Top };
        private readonly CheckBox zakupSprzedazCheck = new CheckBox { Text = "Zakup i sprzedaż złożona", Dock = DockStyle.Top };
        private readonly CheckBox kategorieCheck = new CheckBox { Text = "Odwzorowanie kategorii", Dock = DockStyle.Top };
        private readonly CheckBox fasterInputCheck = new CheckBox { Text = "Szybkie wprowadzanie", Dock = DockStyle.Top };
        private readonly CheckBox eodCheck = new CheckBox { Text = "Tryb EOD", Dock = DockStyle.Top };
        private readonly CheckBox skanyCheck = new CheckBox { Text = "Dodaj skany do programu FK", Dock = DockStyle.Top };
        private readonly CheckBox rozliczenieKbCheck = new CheckBox { Text = "Rozliczenie KB", Dock = DockStyle.Top };
        private readonly CheckBox niezatwierdzoneCheck = new CheckBox { Text = "Tylko niezatwierdzone", Dock = DockStyle.Top };

        /// <summary>
        /// The working month starts as the current one, the range as its first to last day.
        /// </summary>
        public LoginInsertDialog()
        {
            // Any day of the month gives its 1st. The range ends at AddMonths(1).AddDays(-1),
            // which is the month's last day, for example the 30th for a 30-day month.
            var okres = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            okresEdit.Value = okres;
            dataOdEdit.Value = okres;
            dataDoEdit.Value = okres.AddMonths(1).AddDays(-1);
            ClientSize = new System.Drawing.Size(420, 560);
            // Top-docked controls added later sit higher, so the checks are listed bottom-up and
            // Tryb poprawiania ends at the top.
            foreach (var check in new[] { niezatwierdzoneCheck, rozliczenieKbCheck, skanyCheck, eodCheck, fasterInputCheck, kategorieCheck, zakupSprzedazCheck, trybPoprawianiaCheck })
                mainPanel.Controls.Add(check);
            AddField("Dokumenty do:", dataDoEdit);
            AddField("Dokumenty od:", dataOdEdit);
            AddField("Okres roboczy:", okresEdit);
        }

        protected override void OnOkClick()
        {
            // Program is read only after the base click has run.
            base.OnOkClick();
            // OkresRoboczy is set to the 1st of the chosen month, and the range dates lose their
            // time part, whatever the pickers hold.
            DialogItemResult = new LoginFkDialogResult
            {
                ProgramFK = Program,
                OkresRoboczy = new DateTime(okresEdit.Value.Year, okresEdit.Value.Month, 1),
                DataOd = dataOdEdit.Value.Date,
                DataDo = dataDoEdit.Value.Date,
                TrybPoprawiania = trybPoprawianiaCheck.Checked,
                ZakupSprzedazZlozona = zakupSprzedazCheck.Checked,
                OdwzorowanieKategorii = kategorieCheck.Checked,
                FasterInput = fasterInputCheck.Checked,
                EodMode = eodCheck.Checked,
                DodajSkanyDoFK = skanyCheck.Checked,
                RozliczenieKB = rozliczenieKbCheck.Checked,
                Niezatwierdzone = niezatwierdzoneCheck.Checked
            };
        }
    }
}
