/*
 * A currency picker for a VAT register entry. Picking a currency other than PLN shows the rate and
 * rate-date items and fetches that currency's rate for the chosen date through NBPRestApi.
 * Changing either the currency or the date runs Pobierz, which rewrites kursEdit. Init must come
 * before LoadSource and SetScanSource, since both read insert.Waluty. The remaining methods copy
 * the currency id and the rate between the editors and the invoice or register items.
 */
using Common.ApiServices.Results;
using Common.Functions;
using DevExpress.XtraEditors.Controls;
using Fk.InsertNexo.ApiItems;
using MeltalixOCR.DaneFaktury;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Linq;
using System.Windows.Forms;
using Common.ApiServices;

namespace Common.Scan.View.ViewControl.InsertNexo.Controls
{
    public partial class WalutaControl : DevExpress.XtraEditors.XtraUserControl
    {
        IInsertNexoFkClass insert;
        NBPRestApi api;

        public int TextToControlDistance
        {
            get { return layoutControlItem1.TextToControlDistance; }
            set { layoutControlItem1.TextToControlDistance = value; }
        }

        public WalutaControl()
        {
            InitializeComponent();
            InitNBPApi();
        }

        /// <summary>
        /// Construction errors are swallowed so the control can still be created when the rate
        /// service cannot start.
        /// </summary>
        private void InitNBPApi()
        {
            try
            {

                api = new NBPRestApi();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only stores the reference; the currency list is bound later by LoadSource.
        /// </summary>
        public void Init(IInsertNexoFkClass insert)
        {
            this.insert = insert;
        }

        private void WalutaEdit_EditValueChanged(object sender, EventArgs e)
        {
            var value = walutaEdit.GetSelectedDataRow() as ValueItem;

            if (value == null)
            {
                walutaLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                dataKursuLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                return;
            }
            // The check ignores case, so "pln" also hides both items; otherwise the caption
            // becomes, for example, "1 EUR=".
            walutaLayoutItem.Visibility = value.Value.ToString().ToUpper() == "PLN" ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            dataKursuLayoutItem.Visibility = walutaLayoutItem.Visibility;

            if (walutaLayoutItem.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
            {
                walutaLayoutItem.Text = $"1 {value.Value}=";
            }
            Pobierz();
        }

        public void PobierzKurs(DateTime dt)
        {
            // Setting the date raises DataKursuEdit_EditValueChanged when the value changes, so
            // the rate is fetched from here too.
            dataKursuEdit.DateTime = dt;
        }

        public void LoadSource()
        {
            walutaEdit.Properties.DataSource = insert.Waluty;
            walutaEdit.Properties.ForceInitialize();
        }

        public void CommitData(RejestrVatInsertNexoItem rvat)
        {
            rvat.Waluta = walutaEdit.GetSelectedDataRow() as ValueItem;
            rvat.KursWaluty = kursEdit.Text.StringToDecimal();
        }

        public void SetScanSource(Faktura f)
        {
            // A scan without a currency id falls back to the PLN entry, and the rate date is set
            // to the day before the invoice date.
            walutaEdit.EditValue = f.WaluteId ?? insert.Waluty.FirstOrDefault(a => a.Value.Equals("PLN")).Id;
            if (f.Data.DataVal != null)
            {
                PobierzKurs(f.Data.DataVal.Value.AddDays(-1));
            }
        }

        public void NewFaktura(Faktura f)
        {
            f.WaluteId = walutaEdit.EditValue;
            // The rate is stored as display text, keyed by the editor's name.
            f.Items.Add(new ValuesItems() { Name = kursEdit.Name, Item = kursEdit.Text });
        }

        public void GetDataFromFK(RejestrVatInsertNexoItem r)
        {
            walutaEdit.EditValue = r.Waluta?.Id;
            // Formatted with four decimals to match the f4 mask on kursEdit.
            kursEdit.Text = r.KursWaluty.DecimalToString("f4");
        }

        public void SetReadOnly()
        {
            layoutControl1.SetReadOnly();
        }

        private void DataKursuEdit_EditValueChanged(object sender, EventArgs e)
        {
            Pobierz();
        }

        private void Pobierz()
        {
            // Runs for date changes as well, so with no currency selected nothing is fetched.
            if (walutaEdit.EditValue == null)
                return;

            var value = walutaEdit.GetSelectedDataRow() as ValueItem;
            if (value == null)
                return;

            if (value.Value.ToString().ToUpper() == "PLN")
            {
                // PLN gets a fixed rate of one without calling the API.
                kursEdit.Text = "1.0000";
                return;
            }

            try
            {
                // When api is null because construction failed, or the call throws, the exception
                // is swallowed and kursEdit is reset to zero.
                var result = api.GetKursFromDate(value.Value.ToString(), dataKursuEdit.DateTime);

                kursEdit.Text = result.Kurs.DecimalToString("n4");
            }
            catch
            {
                kursEdit.Text = 0m.DecimalToString("n4");
            }
        }

        public void HideDataKursu()
        {
            dataKursuLayoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // A zero rate also takes the rate item out of the layout, while a nonzero rate stays
            // visible without its date.
            if (kursEdit.Text.StringToDecimal() == 0)
                walutaLayoutItem.HideToCustomization();
        }
    }
}
