namespace Common.Optima.Dialogs.UI
{
    using Meltalix.Data.Items;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The sign-in of a module: the company and operator, the working month, the documents to list
    /// (dates, kind, only unapproved ones) and the options of posting. After OK, DialogItemResult
    /// holds them.
    /// </summary>
    public class OptimaLoginModDlg : LoginOptimaDialog
    {
        private LoginFkDialogResult result;
        /// <summary>
        /// MM.yyyy shows only month and year, and OK keeps just those, on day 1.
        /// </summary>
        private readonly DateTimePicker okresEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = "MM.yyyy" };
        private readonly GroupBox filtrGroup = new GroupBox { Dock = DockStyle.Top, Text = "Dokumenty", Height = 110 };
        private readonly DateTimePicker dataOdEdit = new DateTimePicker { Dock = DockStyle.Top };
        private readonly DateTimePicker dataDoEdit = new DateTimePicker { Dock = DockStyle.Top };
        private readonly ComboBox typDokEdit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly CheckBox niezatwierdzoneCheck = new CheckBox { Dock = DockStyle.Top, Text = "Tylko niezatwierdzone" };
        private readonly CheckBox poprawianieCheck = new CheckBox { Dock = DockStyle.Top, Text = "Tryb poprawiania" };
        private readonly CheckBox zlozonaCheck = new CheckBox { Dock = DockStyle.Top, Text = "Zakup i sprzedaż złożona" };
        /// <summary>
        /// Category mapping is the only option on by default.
        /// </summary>
        private readonly CheckBox kategorieCheck = new CheckBox { Dock = DockStyle.Top, Text = "Odwzorowanie kategorii", Checked = true };
        private readonly CheckBox szybkieCheck = new CheckBox { Dock = DockStyle.Top, Text = "Szybkie wprowadzanie" };
        private readonly CheckBox skanyCheck = new CheckBox { Dock = DockStyle.Top, Text = "Dodawaj skany do programu" };
        private readonly CheckBox rozliczenieKbCheck = new CheckBox { Dock = DockStyle.Top, Text = "Rozliczaj z zapisami kasowo-bankowymi" };

        /// <summary>
        /// Whether the module works on the electronic document archive (EVA).
        /// </summary>
        public bool IsEva { get; set; }

        /// <summary>
        /// Null until OK has completed.
        /// </summary>
        public override LoginFkDialogResult DialogItemResult
        {
            get { return result; }
        }

        public OptimaLoginModDlg() : base(true)
        {
            ClientSize = new System.Drawing.Size(420, 560);
            // The working month and the From date default to the first of the current month, and
            // To defaults to today.
            var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            okresEdit.Value = start;
            dataOdEdit.Value = start;
            dataDoEdit.Value = DateTime.Today;
            typDokEdit.Items.AddRange(new object[] { "Zakup", "Sprzedaż" });
            typDokEdit.SelectedIndex = 0;
            // The group's controls are added bottom to top, since later top-docked ones sit above.
            filtrGroup.Controls.Add(niezatwierdzoneCheck);
            filtrGroup.Controls.Add(typDokEdit);
            filtrGroup.Controls.Add(dataDoEdit);
            filtrGroup.Controls.Add(dataOdEdit);
            AddField(null, rozliczenieKbCheck);
            AddField(null, skanyCheck);
            AddField(null, szybkieCheck);
            AddField(null, kategorieCheck);
            AddField(null, zlozonaCheck);
            AddField(null, poprawianieCheck);
            AddField(null, filtrGroup);
            AddField("Okres roboczy:", okresEdit);
        }

        /// <summary>
        /// Hides the choice of the documents to list; the defaults stay.
        /// </summary>
        public void HideFilterTab()
        {
            filtrGroup.Visible = false;
        }

        protected override void OnOkClick()
        {
            // The base step runs first, and result is built only if it returns without throwing.
            base.OnOkClick();
            // DataOd and DataDo drop the time of day. The filter values are read even when the
            // group is hidden, and TypDokumentu is the shown text, Zakup or Sprzedaż. EodMode
            // takes IsEva as it stands at OK.
            result = new LoginFkDialogResult
            {
                ProgramFK = Program,
                OkresRoboczy = new DateTime(okresEdit.Value.Year, okresEdit.Value.Month, 1),
                DataOd = dataOdEdit.Value.Date,
                DataDo = dataDoEdit.Value.Date,
                TypDokumentu = (string)typDokEdit.SelectedItem,
                Niezatwierdzone = niezatwierdzoneCheck.Checked,
                TrybPoprawiania = poprawianieCheck.Checked,
                ZakupSprzedazZlozona = zlozonaCheck.Checked,
                OdwzorowanieKategorii = kategorieCheck.Checked,
                FasterInput = szybkieCheck.Checked,
                DodajSkanyDoFK = skanyCheck.Checked,
                RozliczenieKB = rozliczenieKbCheck.Checked,
                EodMode = IsEva
            };
        }
    }
}
