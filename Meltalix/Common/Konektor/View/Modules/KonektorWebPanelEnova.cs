/*
 * Links the web invoice list to an enova program: LoginFK shows a login dialog and, on OK, stores
 * the returned program and initialises the panel. ImportDocukemts puts either every bound row or
 * only the selected grid rows into dane_import, stores the chosen document definition in def, and
 * opens a progress dialog whose send button runs StartImport. StartImport walks dane_import,
 * creates a contractor when its NIP is unknown, then a VAT register entry when the invoice number
 * is not yet registered, and logs each outcome in the dialog. dane_import is cleared once the
 * progress dialog closes, so imports only run while it is open.
 */
using Common.Enova;
using Common.Enova.Dialogs;
using Common.Konektor.Classes;
using Common.Konektor.View.Dialogs;
using Common.Konektor.Langs;
using Common.UI;
using Fk.Core.Interfaces;
using Fk.Enova;
using Fk.Enova.Classes;
using Meltalix.Business.MeltalixLite;
using Meltalix.Data;
using Meltalix.Data.Items;
using Meltalix.Lang;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Common.Konektor.View.Modules
{
    public class KonektorWebPanelEnova : KonektorWebPanelBase
    {
        /// <summary>
        /// Document definition picked in the import options dialog; GetRvat copies only its Kod
        /// into each register entry, and null leaves the definition unset.
        /// </summary>
        private DaneIdKodClass def;
        private System.ComponentModel.IContainer components;

        public KonektorWebPanelEnova()
        {
            InitializeComponent();
        }

        protected override void LoginFK()
        {
            base.LoginFK();
            // Errors from the login dialog or the initialisation calls are shown in an error box,
            // not passed to the caller.
            try
            {
                LoginEnovaBaseDialog dlg = new LoginEnovaBaseDialog { Context = Context };
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    program = dlg.Program;
                    ZalogujInit();
                    LoginFkSuccess();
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

            // The cast expects program to be the EnovaClass stored by LoginFK; any other program
            // type makes it throw InvalidCastException.
            ImportEnovaOptionsDlg dlg = new ImportEnovaOptionsDlg((EnovaClass)this.program);
            // The list is replaced on every call, so a cancelled options dialog leaves it empty.
            dane_import = new List<DaneWebClass>();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Value 0 takes every item in the binding source's list, whatever is selected; any
                // other value takes only the selected grid rows.
                if (dlg.RodzajZanzacznia == 0)
                {
                    foreach (DaneWebClass dane in daneWebClassBindingSource.List)
                        dane_import.Add(dane);
                }
                else
                {
                    int[] arr = this.mainView.GetSelectedRows();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        // A row that is not a DaneWebClass (e.g. a group row) is skipped.
                        DaneWebClass dane = this.mainView.GetRow(arr[i])as DaneWebClass;
                        if (dane != null)
                            dane_import.Add(dane);
                    }
                }

                // Stored before the progress dialog opens because GetRvat reads it while
                // StartImport runs.
                def = dlg.DefDokumentu;

                var progresDlg = new ProgressWebDialog(dane_import.Count);
                progresDlg.SendClicked += Dlg_SendClicked;
                progresDlg.ShowDialog();

                // Runs only after the modal dialog closes, so every send click inside one dialog
                // processes the same list again.
                dane_import.Clear();
            }
        }

        private void Dlg_SendClicked(ProgressWebDialog p)
        {
            StartImport(p);
        }

        protected override Dictionary<string, decimal> GetWartosciFvat(int? id_dok)
        {
            // All three keys start at zero, so callers always get netto, vat and brutto, even for
            // a null id or a missing register entry.
            var dt = new Dictionary<string, decimal>()
            {
                { "netto",decimal.Zero},
                { "vat",decimal.Zero},
                { "brutto",decimal.Zero}
            };

            if (id_dok == null)
                return dt;

            var h = this.program.GetRVatByID(id_dok.Value.ToString());
            if (h != null)
            {
                dt["netto"] = h.RazemNetto;
                dt["vat"] = h.RazemVat;
                dt["brutto"] = h.RazemBrutto;
            }

            return dt;
        }

        private void StartImport(ProgressWebDialog dlg)
        {
            EnovaClass enova = (EnovaClass)this.program;

            // The progress bar steps once per item whatever the outcome, which matches the count
            // given to the dialog's constructor.
            foreach (var item in dane_import)
            {
                if ((bool)item.DaneFaktury.PrzetworzonoPlik)
                {
                    dlg.AddZdarzenie("Dokument " + item.Faktura.NrFaktury + " znajduje się już w bazie");
                }
                else
                {
                    // Only dashes are removed, so "123-456-78-90" becomes "1234567890". The
                    // cleaned value is used for the existence check and as the contractor's NIP
                    // and Akronim.
                    string nip = item.Faktura.Kontrahent.NIP.Replace("-", "");
                    // Built even when the contractor already exists, because GetRvat also uses it
                    // as the register entry's Podmiot.
                    var kontr = GetKontrahent(item.Faktura, nip);
                    if (!enova.KontrahentExist(nip))
                    {
                        IPodmiotCreatorItem creator = Common.FK.Core.MainPodmiotCreator.GetPodmiotCreator(program, Context);
                        try
                        {
                            // A false result becomes an exception carrying creator.Error, so both
                            // failure paths log the same "-" message. The loop then still tries to
                            // create the register entry.
                            if (creator.Create(kontr))
                            {
                                dlg.AddZdarzenie(Langs.Konektor.DodanoKontrahenta + ", NIP= " + nip);
                            }
                            else
                                throw new Exception(creator.Error);
                        }
                        catch (Exception e)
                        {
                            dlg.AddZdarzenie("-" + e.Message);
                        }
                    }

                    // Duplicates are detected by invoice number alone.
                    if (!enova.RejestrExist(item.Faktura.NrFaktury))
                    {
                        RejestrVatEnovaItem rvat = GetRvat(enova, item.Faktura, kontr);
                        var creator = Common.FK.Core.MainRejestrVatCreator.GetRvatCreator(this.program, Context);
                        if (creator.Create(rvat))
                        {
                            dlg.AddZdarzenie("Dodano fakturę numer " + item.Faktura.NrFaktury);
                        }
                        else
                            dlg.AddZdarzenie("Błąd dodawania faktury " + item.Faktura.NrFaktury + ": " + creator.Error);
                    }
                    else
                    {
                        dlg.AddZdarzenie(string.Format(MainLang.doc_exist, item.Faktura.NrFaktury));
                    }
                }

                dlg.importProgress.PerformStep();
            }

            this.mainGrid.RefreshDataSource();
        }

        private KontrahentEnovaItem GetKontrahent(Meltalix.Business.MeltalixLite.Faktura d, string nip)
        {
            KontrahentEnovaItem knt = new KontrahentEnovaItem();
            knt.NIP = nip;
            knt.Akronim = nip;
            knt.Gmina = d.Kontrahent.Gmina;
            knt.KodPocztowy = d.Kontrahent.KodPocztowy;
            knt.Miejscowosc = d.Kontrahent.Miejscowosc;
            knt.NrDomu = d.Kontrahent.NrDomu;
            knt.NrLokalu = d.Kontrahent.NrLokalu;
            knt.Poczta = d.Kontrahent.Poczta;
            knt.Powiat = d.Kontrahent.Powiat;
            knt.Ulica = d.Kontrahent.Ulica;
            knt.UstawNazwe(d.Kontrahent.Nazwa);
            return knt;
        }

        private RejestrVatEnovaItem GetRvat(EnovaClass enova, Meltalix.Business.MeltalixLite.Faktura f, KontrahentEnovaItem knt)
        {
            RejestrVatEnovaItem vat = new RejestrVatEnovaItem()
            {
                NumerDokumentu = f.NrFaktury,
                Podmiot = knt,
            };

            if (def != null)
            {
                // A new object carries only the Kod; no other field of def is copied.
                vat.DefinicjaDokumentu = new DaneIdKodClass()
                {
                    Kod = def.Kod
                };
            }

            // The invoice's document date fills all four register dates.
            vat.DataWplywu = f.DataDok;
            vat.DataEwidencji = f.DataDok;
            vat.DataWystawienia = f.DataDok;
            vat.DataOperacji = f.DataDok;
            vat.NumerDodatkowy = "";
            vat.Opis = "";

            foreach (Pozycja p in f.PozycjeFvat)
            {
                // The rate is looked up by its name text, and its ID is cast to int for the
                // position.
                StawkaVat stawka = enova.StawkaVatByName(p.StawkaVat);
                vat.AddPozycja(enova, p.KwotaNetto, p.KwotaVat, p.KwotaBrutto, (int)stawka.ID);
            }

            return vat;
        }

        #region Constructor

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, not from a finalizer.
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
            this.Text = "KonektorWebPanelEnova";
        }

        #endregion Constructor
    }
}
