using Meltalix.Business;
using Meltalix.Data;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Lang;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using Strings = Meltalix.Lang.MainLang;
using DevExpress.XtraLayout;
using Common.UI;
using Common.Enums;
using Common.FK.Items;
using Common.Types;
using Common.Functions;

namespace Common.Scan.View.Dialogs {
    /// <summary>
    /// Dialog do księgowania faktur z odwrotnym obciążeniem dla programu Comarch Optima. 
    /// </summary>
    public partial class OOOptimaDialog : Common.UI.Dialogs.BaseOkCancelDialog {

        /// <summary>
        /// Pobiera informacje czy odwrotne obciążenie jest zaznaczone czy też nie.
        /// </summary>
        public bool OdwrotneObciazenie => odwrotneObiazeniaCheck.Checked;

        /// <summary>
        /// Pobiera wybrany rejestr sprzedaży.
        /// </summary>
        public string RejestrSprzedazy => rejestrSprzedazyEdit.Text;

        /// <summary>
        /// Pobiera wybrany rejestr zakupu.
        /// </summary>
        public string RejestrZakupu => rejestrZakupuEdit.Text;

        /// <summary>
        /// Pobiera listę pozycji ujętych w odwrotnym obciążeniu.
        /// </summary>
        public List<PozycjaClass> Pozycje => pozycjaClassBindingSource.List as List<PozycjaClass>;

        /// <summary>
        /// Pobiera wybraną kategorię.
        /// </summary>
        public KategoriaKodOpisClass Kategoria => kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;

        /// <summary>
        /// Pobiera opis kategorii.
        /// </summary>
        public string Opis => kategoriaOpisEdit.Text;

        /// <summary>
        /// Konstruktor okna dialogowego odwrotnych obciążeń.
        /// </summary>
        /// <param name="optima">Obiekt programu Comarch Optima.</param>
        /// <param name="pozycje">Lista pozycji dokumentu finansowego.</param>
        /// <param name="kategoria">Kategoria wybrana początkowo.</param>
        /// <param name="rejestrZak">Rejestr zakupu wybrany początkowo.</param>
        public OOOptimaDialog(Fk.Optima.OptimaClass optima, List<PozycjaClass> pozycje, KategoriaKodOpisClass kategoria, string rejestrZak) 
        {
            InitializeComponent();
            // ForceInitialize loads the lookup source now, so the EditValue set later from the
            // kategoria ID can resolve to a row.
            kategoriaEdit.Properties.DataSource = optima.KategorieListZakup;
            kategoriaEdit.Properties.ForceInitialize();
            rejestrSprzedazyEdit.Properties.Items.AddRange(optima.RejestrySprzedazy);
            rejestrZakupuEdit.Properties.Items.AddRange(optima.RejestryZakup);
            stawkaVatItem.DataSource = optima.NazwyStawekVat;
            stawkaVatItem.ForceInitialize();
            kategoriaItem.Items.AddRange(optima.KategorieListZakup);
            
            // Lookup lists are read by property name; kolumna, rodzaj and odliczenia editors use
            // Wartosc as value, so the 0 set on each line must match a Wartosc entry to show a
            // name.
            kolumnaItem.DataSource = optima.GetPropertyValue<List<DaneClass>>("KolumnyKPRSprzedaz");
            kolumnaItem.ForceInitialize();
            
            rodzajItem.DataSource = optima.GetPropertyValue<List<DaneClass>>("RodzajSprzedaz");
            rodzajItem.ForceInitialize();
            
            odliczeniaItem.DataSource = optima.GetPropertyValue<List<DaneClass>>("StrukturyVAT");
            odliczeniaItem.ForceInitialize();

            if (!string.IsNullOrEmpty(ContextApp.RejestrSprzedazyOdwrOb))
            {
                rejestrSprzedazyEdit.SelectedItem = ContextApp.RejestrSprzedazyOdwrOb;
            }

            rejestrZakupuEdit.SelectedItem = rejestrZak;

            // Only a rate whose Wartosc equals exactly 23.00 is taken; if NazwyStawekVat has none,
            // the lines keep their own IDStawkaVat.
            var stawkaVat = optima.NazwyStawekVat.FirstOrDefault(q => q.Wartosc == 23.00m);

            // Mutates the caller's objects: every line's KolumnaID and OdliczeniaID are reset to 0
            // before binding, whatever values they arrived with.
            foreach (var pozycja in pozycje)
            {
                pozycja.KolumnaID = 0;
                pozycja.OdliczeniaID = 0;
                if (stawkaVat != null)
                {
                    pozycja.IDStawkaVat = stawkaVat.ID;
                }
            }

            // Binding after the loop means the grid shows the reset values; the Pozycje property
            // then returns this same list, including removals made by the delete button.
            pozycjaClassBindingSource.DataSource = pozycje;
            if (kategoria != null)
            {
                // Setting EditValue fires KategoriaEdit_EditValueChanged, which overwrites
                // Kategoria and KategoriaOpis on every line, so this must come after the binding
                // above.
                kategoriaEdit.EditValue = kategoria.ID;
            }

            // Runs after the ContextApp.RejestrSprzedazyOdwrOb selection above, so when both are
            // set LastRejestr wins.
            if (!string.IsNullOrEmpty(ContextApp.LastRejestr))
            {
                rejestrSprzedazyEdit.SelectedItem = ContextApp.LastRejestr;
            }
            rejestrSprzedazyEdit.Focus();
        }

        /// <summary>
        /// Kliknięcie przycisku Ok - zatwierdzenie danych dialogu.
        /// </summary>
        protected override void OnOkClick()
        {
            // With reverse charge off the dialog closes with OK without checking the sales
            // register.
            base.OnOkClick();
            
            if (!odwrotneObiazeniaCheck.Checked)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            if (string.IsNullOrEmpty(rejestrSprzedazyEdit.Text))
            {
                Common.UI.CommonDialogs.MessageBoxError(Meltalix.Lang.MainLang.select_registr_sales);
                // Returning without DialogResult keeps the dialog open so the user can pick a
                // register.
                return;
            }
            // Stores the whole editor Text checked above, so the next dialog's LastRejestr check
            // preselects this register.
            Meltalix.Business.ContextApp.LastRejestr = rejestrSprzedazyEdit.Text;

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Zmiana zaznaczenia kategorii - obsługa.
        /// </summary>
        private void KategoriaEdit_EditValueChanged(object sender, EventArgs e)
        {
            var kategoria = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;
            // Clearing the category (null input is allowed) leaves the description field and the
            // lines unchanged.
            if (kategoria == null)
                return;
            kategoriaOpisEdit.Text = kategoria.Opis;
            foreach (var pozycja in pozycjaClassBindingSource.List)
            {
                (((PozycjaClass)pozycja).Kategoria) = kategoria.Kod;
                (((PozycjaClass)pozycja).KategoriaOpis) = kategoria.Opis;
            }
            // The item setters may not raise change notifications, so the grid is refreshed by
            // hand.
            pozycjeGrid.RefreshDataSource();
        }

        /// <summary>
        /// Zmiana zaznaczenia odwrotnego obciążenia - obsługa.
        /// </summary>
        private void OdwrotneObiazeniaCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The purchase register editor is left editable in both states.
            rejestrSprzedazyEdit.Properties.ReadOnly = !odwrotneObiazeniaCheck.Checked ;
            kategoriaEdit.Properties.ReadOnly = !odwrotneObiazeniaCheck.Checked ;
            kategoriaOpisEdit.Properties.ReadOnly = !odwrotneObiazeniaCheck.Checked ;
        }

        /// <summary>
        /// Wywołanie metody ogólnej - przy wciśnięciu kombinacji klawiszy Shift + Enter spowoduje zatwierdzenie okna dialogowego.
        /// Metoda ukryta ze względu na to, że nie jest konieczna dla użytkownika. 
        /// </summary>
        /// <param name="msg">Zmienna parametryczna.</param>
        /// <param name="keyData">Zmienna typu Keys np. Shift + Enter.</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Shift | Keys.Enter))
            {
                // The key is still passed to the base handler after OnOkClick, so Shift+Enter is
                // not swallowed.
                OnOkClick();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Obsługa okna dialogowego - usunięcie wybranej pozycji.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // A negative handle means no data row is focused, e.g. an empty grid or a group or
            // new-item row.
            if (pozycjeView.FocusedRowHandle < 0)
                return;
            if (Common.UI.CommonDialogs.MessageBoxYesNo(Meltalix.Lang.MainLang.delete_row_quest) ==
                DialogResult.No)
            {
                return;
            }
            var row = pozycjeView.GetFocusedRow() as PozycjaClass;
            // Removes the object from the bound list, so the row also drops out of the Pozycje
            // result.
            pozycjaClassBindingSource.Remove(row);
            pozycjeGrid.RefreshDataSource();
        }
    }
}
