/*
 * Sales-register variant of the base insert control. It relabels two date fields, loads the sales
 * registers, JPK codes and sales position types, and on save builds one VAT register entry from
 * the form and passes it to the register creator. When the chosen register has ID 9, a second
 * entry is also created in register 13 with type Sprzedaz2, linked back to the first entry's ID.
 * The travellers' VAT-refund flag moves with scanned invoices through the Items name/value list:
 * NewFaktura writes it and OnSetScanSource reads it back.
 */
using Common.Enums;
using Common.FK.Core;
using Common.Scan.Classes;
using Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Fk.Core.Interfaces;
using Fk.Insert;
using Fk.Insert.Classes;
using Meltalix.Business;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Lang;
using MeltalixOCR.DaneFaktury;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Common.Scan.View.ViewControl.Insert
{
    public partial class InsertSprzedazControl : BaseInsertControl
    {
        #region Konstruktory, Inicjalizacja, Destruktor
        /// <summary>
        /// The date captions are swapped for sales: the receipt-date item is captioned as issue
        /// date, and the issue-date item as warehouse date.
        /// </summary>
        public InsertSprzedazControl(FkViewParams p)
            : base(p)
        {
            InitializeComponent();
            DataOtrzymaniaLayoutItemText = "Data wystawienia:";
            DataWystawieniaLayoutControlText = "Data magazynowa:";

            odliczajPoZaplaceniuEdit.Text = "Naliczaj VAT po otrzymaniu zapłaty";
        }
        #endregion

        #region Začiatok kódu pre návrhára
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        #endregion

        public override void LoadDataSources()
        {
            // The base sources are loaded first, and the sales-specific sources below are set
            // after them.
            base.LoadDataSources();
            ewidencjaEdit.Properties.DataSource = Insert.EwidencjeSprzedaz;
            // ForceInitialize makes the lookup take the new data source at once, so the next line
            // preselects value 1.
            ewidencjaEdit.Properties.ForceInitialize();
            ewidencjaEdit.EditValue = 1;

            // Codes of kinds P and ddane are merged into one list for the multi-select input; O4
            // codes go to the document-marking lookup instead.
            var kodyJpk = Insert.GetKodyJpkByType(JpkKodRodzaj.P, TypRejestru.Sprzedaz);
            kodyJpk.AddRange(Insert.GetKodyJpkByType(JpkKodRodzaj.ddane, TypRejestru.Sprzedaz));

            kodyJpkInput.SetKodyJpkSource(kodyJpk);
            oznaczenieLookUpEdit.Properties.DataSource = Insert.GetKodyJpkByType(JpkKodRodzaj.O4, TypRejestru.Sprzedaz);

            SetRodzajItemSource(Insert.RodzajPozycjeSprzedaz);
            SetRodzajColumnReadOnly(true);
        }

        /// <summary>
        /// Returns false, saving nothing, when validation fails or the creator reports an error.
        /// Convert.ToInt32 throws FormatException if the year or month text is empty or not
        /// numeric. The currency text is used as both parts of the ValueItem.
        /// </summary>
        protected override bool OnNewDocument(EwidencjaItem ewidencja)
        {
            var rvatCreator = MainRejestrVatCreator.GetRvatCreator(Insert, Context);
            var rvatItem = new RejestrVatInsertItem
            {
                EwidencjaID = ewidencja.ID,
                TransakcjaVat = ewidencja.TransakcjaVat,
                TypRejestru = TypRejestru.Sprzedaz,
                NumerDokumentu = fvatNrEdit.Text,
                Opis = opisEdit.Text,
                Uwagi = uwagiEdit.Text,
                DataWystawienia = dataWystawieniaEdit.DateTime,
                Podmiot = GetKontrahent(),
                Kategoria = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass,
                OdliczajVatPoZaplaceniu = odliczajPoZaplaceniuEdit.Checked,
                DataOtrzymania = dataOtrzymaniaEdit.DateTime,
                RokVat = Convert.ToInt32(rokRozlEdit.Text),
                MiesiacVat = Convert.ToInt32(miesiacRozlEdit.Text),
                DataZaplaty = dataZaplatyEdit.DateTime,
                DataZakDostawy = dataZakupuEdit.DateTime,
                Termin = terminEdit.DateTime,
                TerminCheck = terminCheck.Checked,
                NiePodlegaKsiegowaniu = niePodlegaKsiegowaniuCheck.Checked,
                VatZwroconyPodroznym = vatZwroconyPodroznymCheck.Checked,
                Waluta = new ValueItem(walutaEdit.Text, walutaEdit.Text),
                Pozycje = pozycjaVatBindingSource.List.Cast<PozycjaVat>().ToList(),
                KodyJpkVat = kodyJpkInput.SelectedKodyJpk,
                OznaczenieDokumentu = oznaczenieLookUpEdit.EditValue?.ToString(),
            };

            // Validation runs before KorektaVoid and before any creation, so an invalid form
            // leaves the registers untouched.
            if (!DocumentValid(rvatItem))
                return false;

            KorektaVoid(rvatItem);

            if (rvatCreator.Create(rvatItem))
            {
                // id_wpis and data_faktury are set only after a successful create; the linked
                // entry below reuses id_wpis.
                id_wpis = rvatItem.ID.ToString();
                data_faktury = dataWystawieniaEdit.DateTime;
                // Register 9 gets a mirror entry in register 13. If register 13 is not in the
                // sales list, an exception is thrown even though the first entry is already saved.
                if (ewidencja.ID == 9)
                {
                    var rvatIE = (RejestrVatInsertItem)rvatItem.Clone();
                    var ewi = ((InsertClass)program).EwidencjeSprzedaz.FirstOrDefault(q => q.ID == 13) ?? throw new Exception(MainLang.error_no_get_sales_retrieve);
                    rvatIE.EwidencjaID = ewi.ID;
                    rvatIE.TransakcjaVat = ewi.TransakcjaVat;
                    rvatIE.TypRejestru = TypRejestru.Sprzedaz2;
                    rvatIE.DodajPowiazania = true;
                    rvatIE.PowiazaniaId = id_wpis;
                    // If the mirror entry fails, only an error is shown: the method still returns
                    // true, because the first entry exists.
                    if (!rvatCreator.Create(rvatIE))
                    {
                        // With ErrorSource set, it is wrapped in an exception so both the source
                        // and the message are shown.
                        if (string.IsNullOrEmpty(rvatCreator.ErrorSource))
                            CommonDialogs.MessageBoxError(rvatCreator.Error);
                        else
                            CommonDialogs.MessageBoxError(new Exception(rvatCreator.ErrorSource), rvatCreator.Error);
                    }
                }

                return true;
            }
            else
            {
                if (string.IsNullOrEmpty(rvatCreator.ErrorSource))
                    CommonDialogs.MessageBoxError(rvatCreator.Error);
                else
                    CommonDialogs.MessageBoxError(new Exception(rvatCreator.ErrorSource), rvatCreator.Error);
                return false;
            }
        }

        protected override void OnSetScanSourcePoz(PozycjaVat poz)
        {
            // Scanned positions always start with position type 0, whatever the scan supplied.
            poz.RodzajID = 0;
        }

        protected override void OnSetReadOnly()
        {
            base.OnSetReadOnly();
            // Also locks the two checkboxes that only this control adds.
            vatZwroconyPodroznymCheck.Properties.ReadOnly = true;
            proporcjaBazowaCheck.Properties.ReadOnly = true;
        }

        /// <summary>
        /// Does nothing in the sales control.
        /// </summary>
        protected override void OnData1Changed()
        {
        }

        protected override Faktura NewFaktura()
        {
            var faktura = base.NewFaktura();
            // Replaces any Items set by the base. The checkbox's Name is the key that
            // OnSetScanSource looks up.
            faktura.Items = new List<ValuesItems> {
                 new ValuesItems { Name = vatZwroconyPodroznymCheck.Name, Item = vatZwroconyPodroznymCheck.Checked }
            };
            return faktura;
        }

        protected override void OnSetScanSource(Faktura f)
        {
            base.OnSetScanSource(f);
            if (f.Items != null)
            {
                var itm = f.Items.FirstOrDefault(q => q.Name == vatZwroconyPodroznymCheck.Name);
                // If there is no matching entry, the checkbox keeps its current state; Item must
                // hold a bool, or the cast throws.
                if (itm != null)
                {
                    vatZwroconyPodroznymCheck.Checked = (bool)itm.Item;
                }
            }
        }
    }
}
