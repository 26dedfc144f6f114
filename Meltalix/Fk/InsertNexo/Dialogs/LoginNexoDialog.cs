namespace Fk.InsertNexo.Dialogs
{
    using Meltalix.Data.Items;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The module's sign-in to nexo: the company login of the base dialog and the options of the
    /// working session (working month, date range and the posting options), handed back in
    /// DialogItemResult after a successful login.
    /// </summary>
    public class LoginNexoDialog : LoginNexoDialogBase
    {
        /// <summary>
        /// Only the year and month show; OnOkClick keeps the 1st of that month.
        /// </summary>
        private readonly DateTimePicker okresEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM" };
        private readonly DateTimePicker dataOdEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dataDoEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly CheckBox poprawianieCheck = new CheckBox { Dock = DockStyle.Top, Text = "Tryb poprawiania" };
        private readonly CheckBox zlozonaCheck = new CheckBox { Dock = DockStyle.Top, Text = "Zakup/sprzedaż złożona" };
        private readonly CheckBox kategorieCheck = new CheckBox { Dock = DockStyle.Top, Text = "Odwzorowanie kategorii" };
        private readonly CheckBox szybkieCheck = new CheckBox { Dock = DockStyle.Top, Text = "Szybkie wprowadzanie" };
        private readonly CheckBox eodCheck = new CheckBox { Dock = DockStyle.Top, Text = "Tryb EOD" };
        /// <summary>
        /// Adding scans is the only option that is on by default.
        /// </summary>
        private readonly CheckBox skanyCheck = new CheckBox { Dock = DockStyle.Top, Text = "Dodawaj skany do programu", Checked = true };

        public LoginNexoDialog()
        {
            ClientSize = new System.Drawing.Size(420, 520);
            // The working month starts as the current one. The range runs from its 1st to
            // AddMonths(1).AddDays(-1), its last day, for example the 31st for a 31-day month.
            var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            okresEdit.Value = start;
            dataOdEdit.Value = start;
            dataDoEdit.Value = start.AddMonths(1).AddDays(-1);
            // Top-docked controls added later sit higher, so the checks are listed bottom-up and
            // Tryb poprawiania ends at the top.
            foreach (var check in new[] { skanyCheck, eodCheck, szybkieCheck, kategorieCheck, zlozonaCheck, poprawianieCheck })
                mainPanel.Controls.Add(check);
            AddField("Data do:", dataDoEdit);
            AddField("Data od:", dataOdEdit);
            AddField("Okres roboczy:", okresEdit);
        }

        protected override void OnOkClick()
        {
            // The result is built after the base click. It sets no KB settlement or
            // unapproved-only option, so those keep the result's defaults.
            base.OnOkClick();
            DialogItemResult = new LoginFkDialogResult
            {
                ProgramFK = Program,
                OkresRoboczy = new DateTime(okresEdit.Value.Year, okresEdit.Value.Month, 1),
                DataOd = dataOdEdit.Value.Date,
                DataDo = dataDoEdit.Value.Date,
                TrybPoprawiania = poprawianieCheck.Checked,
                ZakupSprzedazZlozona = zlozonaCheck.Checked,
                OdwzorowanieKategorii = kategorieCheck.Checked,
                FasterInput = szybkieCheck.Checked,
                EodMode = eodCheck.Checked,
                DodajSkanyDoFK = skanyCheck.Checked
            };
        }
    }
}
