/*
 * Links the web invoice list to an Insert program. ImportDocukemts gathers rows and stores the
 * options dialog's description, category, kind and deduction method in fields. StartImport reads
 * those fields for each item. When an item is unprocessed and its invoice number is not yet
 * registered, it looks up an existing contractor by NIP (none is created), maps each rate text to
 * one of the program's rate names, and calls AddRejestrVAT. On success it marks the invoice data
 * as processed inside a database session transaction. GetWartosciFvat reads the totals of one VAT
 * ledger row through a short-lived entity context.
 */
using Common.Konektor.Classes;
using Common.Konektor.Langs;
using Common.UI;
using DevExpress.XtraEditors;
using Fk.Insert;
using Fk.Insert.Classes;
using Fk.Insert.DB.V180;
using Fk.Insert.Dialogs;
using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Lang;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Common.Konektor.View.Modules
{
    public class KonektorWebPanelInsert : KonektorWebPanelBase
    {
        /// <summary>
        /// This field and the next three are set by ImportDocukemts after the options dialog
        /// returns OK, and read by StartImport for every item.
        /// </summary>
        private string opis = string.Empty;
        private KategoriaKodOpisClass kategoria;
        private Common.FK.Items.DaneClass rodzaj;
        /// <summary>
        /// Holds the deduction method as an int; StartImport casts it back to SposobOdliczenia.
        /// </summary>
        private int odliczenia;
        private System.ComponentModel.IContainer components;

        public KonektorWebPanelInsert()
        {
            InitializeComponent();
        }

        protected override void LoginFK()
        {
            base.LoginFK();
            try
            {
                var dlg = new LoginInsertBaseDialog { Context = Context };
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    program = dlg.Insert;
                    LoginFkSuccess();
                    ZalogujInit();
                }
            }
            catch (Exception e)
            {
                CommonDialogs.MessageBoxError(e);
            }
        }

        protected override void ImportDocukemts()
        {
            base.ImportDocukemts();
            var opt = new Dialogs.ImportInsertOptionsDlg((InsertClass)this.program,false);

            // The list is replaced on every call, so a cancelled dialog leaves it empty.
            dane_import = new List<DaneWebClass>();
            if (opt.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Value 0 takes every item in the binding source's list; any other value takes
                // only the selected grid rows.
                if (opt.RodzajZanzacznia == 0)
                {
                    foreach (DaneWebClass dane in daneWebClassBindingSource.List)
                        dane_import.Add(dane);
                }
                else
                {
                    int[] arr = this.mainView.GetSelectedRows();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        DaneWebClass dane = this.mainView.GetRow(arr[i]) as DaneWebClass;
                        // A row that is not a DaneWebClass (e.g. a group row) is skipped.
                        if (dane != null)
                            dane_import.Add(dane);
                    }
                }
                this.opis = opt.Opis;
                this.kategoria = opt.Kategoria;
                this.rodzaj = opt.Rodzaj;
                odliczenia = (int)opt.Odliczenia;

                Dialogs.ProgressWebDialog dlg = new Dialogs.ProgressWebDialog(dane_import.Count);
                dlg.SendClicked += new Dialogs.ProgressWebDialog.LinkHandler(WebDlg_SendClicked);

                dlg.ShowDialog();

                // Runs after the modal dialog closes, so repeated send clicks process the same
                // list.
                dane_import.Clear();
            }
        }

        private void WebDlg_SendClicked(Dialogs.ProgressWebDialog p)
        {
            StartImport(p);
        }

        protected override Dictionary<string, decimal> GetWartosciFvat(int? id_dok)
        {
            // Starts empty, unlike the enova panel: for a null id or no matching ledger row the
            // dictionary has no keys at all.
            Dictionary<string, decimal> dt = new Dictionary<string, decimal>();
            if (!id_dok.HasValue)
                return dt;
            var insert = (InsertClass)this.program;
            // A new entity context is opened for each call and disposed when the using block ends.
            using (RewizorGtDemoEntities ents = insert.InitEntities())
            {
                var w = ents.vat__EwidVAT.FirstOrDefault(t => t.ev_Id == id_dok.Value);
                if (w != null)
                {
                    dt["netto"] = w.ev_Netto;
                    dt["vat"] = w.ev_KwotaVAT;
                    dt["brutto"] = w.ev_Brutto;
                }
            }

            return dt;
        }

        private void StartImport(Dialogs.ProgressWebDialog dlg)
        {
            var insert = (InsertClass)this.program;
            foreach (var item in dane_import)
            {
                // The processed flag is set further down only after a successful AddRejestrVAT, so
                // a re-import skips such invoices here.
                if ((bool)item.DaneFaktury.PrzetworzonoPlik)
                {
                    dlg.AddZdarzenie(string.Format(Langs.Konektor.DokumentJestJuzPtrzetworzony, item.Faktura.NrFaktury));
                }
                else
                {
                    // Only dashes are removed, e.g. "123-456-78-90" becomes "1234567890", before
                    // the contractor lookup.
                    string nip = item.Faktura.Kontrahent.NIP.Replace("-", "");
                    string knt = string.Empty;

                    dlg.AddZdarzenie(knt);

                    if (!insert.RejestrExist(item.Faktura.NrFaktury))
                    {
                        // The contractor must already exist in the database; a null result only
                        // logs an error and the invoice is not registered.
                        var kntdb = insert.GetKontrahent(nip);
                        if (kntdb != null)
                        {
                            var lstPozVat = new List<PozycjaVat>();
                            PozycjaVat d;
                            foreach (var p in item.Faktura.PozycjeFvat)
                            {
                                d = new PozycjaVat(insert.NazwyStawekVat) { Netto = p.KwotaNetto, VAT = p.KwotaVat };
                                // Spaces are removed and the text is lowercased before matching,
                                // so "23 %" becomes "23%" and "ZW" becomes "zw". The text "np"
                                // maps to the rate named "npo". Any other text, such as "7%", gets
                                // the "23" rate.
                                switch (p.StawkaVat.Replace(" ", "").ToLower())
                                {
                                    case "23%":
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "23");
                                        break;

                                    case "8%":
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "8");
                                        break;

                                    case "5%":
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "5");
                                        break;

                                    case "0%":
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "0");
                                        break;

                                    case "zw":
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "zw");
                                        break;

                                    case "np":
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "npo");
                                        break;

                                    default:
                                        d.StawkaVat = insert.NazwyStawekVat.FirstOrDefault(t => t.Nazwa == "23");
                                        break;
                                }

                                // Gross is copied from the source line, not computed from net and
                                // VAT.
                                d.Brutto = p.KwotaBrutto;

                                lstPozVat.Add(d);
                            }

                            // Both are written by AddRejestrVAT through ref; err is logged when
                            // the call returns false.
                            string err = string.Empty;
                            int id_vat = -1;

                            // The invoice's document date is passed in every date position. The
                            // contractor comes from the database and the options come from the
                            // fields set by ImportDocukemts.
                            if (insert.AddRejestrVAT(2, kntdb, item.Faktura.NrFaktury, opis,
                                item.Faktura.DataDok, kategoria, false,
                                item.Faktura.DataDok, null, null, item.Faktura.DataDok, item.Faktura.DataDok, item.Faktura.DataDok, false, false,
                                rodzaj, (SposobOdliczenia)odliczenia, PrzypadekSzczegolny.NieDotyczy, lstPozVat, ref err, ref id_vat))
                            {
                                // The flag update runs in its own transaction. If Update throws,
                                // Commit is skipped and the using block disposes the transaction,
                                // while the register entry already exists.
                                using (var transact = this.Context.DbSession.BeginTransaction())
                                {
                                    dlg.AddZdarzenie(string.Format(Langs.Konektor.RejestrNumerZostalDodany, item.Faktura.NrFaktury));
                                    item.DaneFaktury.PrzetworzonoPlik = true;
                                    Context.DbSession.Update(item.DaneFaktury);
                                    transact.Commit();
                                }
                            }
                            else
                                dlg.AddZdarzenie(MainLang.error + ": " + err);
                        }
                        else
                        {
                            dlg.AddZdarzenie(Langs.Konektor.BladPrzyPobieraniuKontrahenta);
                        }
                    }
                    else
                    {
                        dlg.AddZdarzenie(string.Format(Langs.Konektor.RejestrIstniejeJuzWBAzie, item.Faktura.NrFaktury));
                    }
                }

                // Steps once per item whatever the outcome, matching the count given to the
                // dialog.
                dlg.importProgress.PerformStep();
            }

            // Refreshes the grid so the updated processed flags show after the loop.
            this.mainGrid.RefreshDataSource();
        }

        #region Constructor

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "KonektorWebPanelInsert";
        }

        #endregion Constructor
    }
}
