/*
 * Sales-side Optima register editor built on the shared base control. LoadDataSources fills the
 * header and grid editors with sales registers, categories, kinds, KPR columns, VAT structures and
 * JPK codes. SetScanSource turns a scanned invoice's item lines into rows of the grid's binding
 * source and then hands the invoice to the base. AddRejestr reads those rows back, including any
 * user edits, creates a VAT register document in the given Optima session and saves it.
 */
using Common.FK.Items;
using CDNBase;
using CDNRVAT;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using MeltalixOCR.DaneFaktury;
using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.UI;
using Common.Enums;
using Meltalix.Lang;
using Common.Scan;
using DevExpress.XtraLayout;

namespace Common.Scan.View.ViewControl
{
    public partial class OptimaSprzedazControl : BaseOptimaControl
    {
        public OptimaSprzedazControl(FkViewParams p) : base(p)
        {
            this.InitializeComponent();
            // Books kept as a simplified KPiR ledger have no ledger column to choose, so it is
            // hidden for them, as in the purchase control; KolumnaID is still filled on each row.
            if (p.ProgramFk.Firma.RodzajKsiegowosci == RodzajKsiegowosci.UproszczonaWKsiedzeKPiR)
            {
                this.colKolumna.Visible = false;
            }
            // HideToCustomization removes the item from the visible layout but keeps it in the
            // layout's customization list, so it can be shown again.
            this.layoutControlItemOO.HideToCustomization();
        }
        public override void LoadDataSources()
        {
            base.LoadDataSources();
            this.kodyJpkInput.SetKodyJpkSource(Optima.GetKodyJpkByType(TypRejestru.Sprzedaz));

            this.rodzajTransEdit.Properties.DataSource = Optima.StatusyOdbiorcy;
            this.rodzajTransEdit.Properties.ForceInitialize();

            this.rejestrEdit.Properties.Items.AddRange(Optima.RejestrySprzedazy);
            this.kategoriaEdit.Properties.DataSource = Optima.KategorieListSprzedaz;
            this.kategoriaEdit.Properties.ForceInitialize();
            // The grid's category column is bound to the text field Kategoria, so its combo gets
            // plain codes, while the header lookup above gets the full category objects.
            this.kategoriaItem.Items.AddRange(Optima.KategorieListSprzedaz.Select(k => k.Kod).ToList());

            this.rodzajItem.DataSource = Optima.RodzajSprzedaz;
            this.rodzajItem.ForceInitialize();

            this.kolumnaItem.DataSource = Optima.KolumnyKPRSprzedaz;
            this.kolumnaItem.ForceInitialize();

            this.odliczeniaItem.DataSource = Optima.StrukturyVAT;

            this.odliczeniaItem.ForceInitialize();



            // Prefers the register named "SPRZEDAŻ" when the sales register list holds it.
            if (Optima.RejestrySprzedazy.Where(b=>b=="SPRZEDAŻ").Count()>0)
            {
                this.rejestrEdit.SelectedItem = "SPRZEDAŻ";
            }
            else if (Optima.RejestryZakup.Count >= 0)
            {
                this.rejestrEdit.SelectedIndex = 0;
            }
        }
        public override void SetScanSource(Faktura faktura)
        {

            // A missing item list leaves the grid empty; header data from this invoice is still
            // applied by base.SetScanSource.
            if (faktura.PozycjeFvat.PozycjaNr == null) { base.SetScanSource(faktura); return; }
            foreach (var item in faktura.PozycjeFvat.PozycjaNr)
            {

               PozycjaClass pozycja = new PozycjaClass(Optima);
                // Rows of a corrected invoice keep the scanned category, rate and amounts.
                // OdliczeniaID and KolumnaID fall back to the values PozycjaClass already holds
                // when the scan left them null.
                if (faktura.IsCorrect)
                {
                    pozycja.Kategoria = item.Kategoria;
                    pozycja.KategoriaOpis = item.KategoriaOpis;

                    pozycja.Netto = item.KwotaNetto;
                    pozycja.IDStawkaVat = Convert.ToInt32(item.StawkaVatId);

                    pozycja.VAT = item.KwotaVat;

                    pozycja.OdliczeniaID = item.OdlcizeniaVatId ?? pozycja.OdliczeniaID;
                    pozycja.KolumnaID = item.KolumnaKPR ?? pozycja.KolumnaID;
                    pozycja.Podzielono = item.Podzielono;

                    
                }
                else
                {
                    // Otherwise each row takes the header's category and description, but only
                    // when a category is chosen there. Deduction and column ids are fixed to 1.
                    if (this.kategoriaEdit.EditValue != null)
                    {
                        pozycja.Kategoria = this.kategoriaEdit.Text;
                        pozycja.KategoriaOpis = this.kategoriaOpisEdit.Text;

                    }

                    StawkaVat stawkaVat = this.GetStawkaVatByName(item);
                    pozycja.Netto = item.KwotaNetto;

                    pozycja.OdliczeniaID = 1;
                    pozycja.KolumnaID = 1;

                    // When no rate matches by name, IDStawkaVat stays as PozycjaClass set it.
                    if (stawkaVat != null)
                        pozycja.IDStawkaVat = stawkaVat.ID;

                    pozycja.VAT = item.KwotaVat;
                                     
                    // Runs last, so it works on a row whose category, amounts and ids are already
                    // filled.
                    KategoriaGridChange(pozycja, false);
                }
                pozycjaClassBindingSource.Add(pozycja);
            }
            // The base runs only after all rows are in the binding source, on both the empty-list
            // path and this one.
            base.SetScanSource(faktura);
        }

        public override CDNRVAT.VAT AddRejestr(CDNBase.AdoSession Sesja)
        {
                       
            // Snapshot of the grid rows as they stand now, including user edits.
            List<PozycjaClass> ds = pozycjaClassBindingSource.List.Cast<PozycjaClass>().ToList();

            // The "as" cast leaves kategoria null when no row is selected or the row is of another
            // type; it is passed on as is.
            KategoriaKodOpisClass kategoria= this.kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;

            CDNRVAT.VAT dokVat = NewDocument(Sesja, 0, null,
                rejestrEdit.Text, Convert.ToInt32(RozliczajVAT), JPK, 2,
                Export, 0, Waluta, kategoria, kategoriaOpisEdit.Text);

            DodajElementyDoRejestru(dokVat, ds);

            // The rows are added to the document before the session is saved, so the document and
            // its rows are saved together.
            Sesja.Save();

            return dokVat;
        }


    }
}
