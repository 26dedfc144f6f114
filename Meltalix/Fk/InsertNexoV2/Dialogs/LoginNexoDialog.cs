namespace Fk.InsertNexoV2.Dialogs
{
    using Meltalix.Data.Items;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Sign-in to nexo from a module: the company sign-in of LoginNexoDialogBase plus the options
    /// of the working session (working period, date range of the documents and the mode flags),
    /// handed back in DialogItemResult after OK.
    /// </summary>
    public class LoginNexoDialog : LoginNexoDialogBase
    {
        private readonly DateTimePicker okresEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Custom, CustomFormat = "MM.yyyy" };
        private readonly DateTimePicker dataOdEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker dataDoEdit = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Short };
        private readonly CheckedListBox flagiEdit = new CheckedListBox { Dock = DockStyle.Top, Height = 130, CheckOnClick = true };

        public LoginNexoDialog()
        {
            ClientSize = new System.Drawing.Size(420, 520);
            var dzis = DateTime.Today;
            okresEdit.Value = dataOdEdit.Value = new DateTime(dzis.Year, dzis.Month, 1);
            dataDoEdit.Value = dzis;
            flagiEdit.Items.AddRange(new object[] { "Tryb poprawiania", "Zakup i sprzedaż złożona", "Odwzorowanie kategorii", "Szybsze wprowadzanie", "Tryb EOD", "Dodaj skany do programu FK", "Rozliczenie KB", "Tylko niezatwierdzone" });
            // Docked to the top in reverse order, above the sign-in fields.
            AddField("Opcje:", flagiEdit);
            AddField("Data do:", dataDoEdit);
            AddField("Data od:", dataOdEdit);
            AddField("Okres roboczy:", okresEdit);
        }

        /// <summary>
        /// Signs in as the base dialog does, then keeps the chosen options; the working period is
        /// the first day of the chosen month.
        /// </summary>
        protected override void OnOkClick()
        {
            base.OnOkClick();
            DialogItemResult = new LoginFkDialogResult
            {
                OkresRoboczy = new DateTime(okresEdit.Value.Year, okresEdit.Value.Month, 1),
                DataOd = dataOdEdit.Value.Date,
                DataDo = dataDoEdit.Value.Date,
                TrybPoprawiania = flagiEdit.GetItemChecked(0),
                ZakupSprzedazZlozona = flagiEdit.GetItemChecked(1),
                OdwzorowanieKategorii = flagiEdit.GetItemChecked(2),
                FasterInput = flagiEdit.GetItemChecked(3),
                EodMode = flagiEdit.GetItemChecked(4),
                DodajSkanyDoFK = flagiEdit.GetItemChecked(5),
                RozliczenieKB = flagiEdit.GetItemChecked(6),
                Niezatwierdzone = flagiEdit.GetItemChecked(7)
            };
        }
    }
}
