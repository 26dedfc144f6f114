/*
 * Builds VAT register records from the values in this form's controls, and loads an existing
 * register back into those controls. NewDocument creates the record through the session's
 * "CDN.RejestryVAT" collection. It copies the header fields, dates, flags, payer, currency,
 * correction data and JPK codes into it, and calls AddAttributes to replace the attribute
 * collections with the lists held in atrybuty_optima. Positions are added separately, through
 * DodajElementyDoRejestru or ZmienPozycjeWNT. GetDataFromFK works the other way: it reads a
 * register by ID, fills atrybuty_optima, sets the header controls and rebuilds the position
 * binding source. CheckForm validates the required inputs, and the event handlers keep the
 * correction sign, currency and exchange-rate controls consistent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BIRService;
using CDNRVAT;
using CDNHeal;
using CDNBase;
using OP_KASBOLib;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using Fk.Optima;
using Ksef.Logic;
using Fk.MojeBiuro;
using Common.UI;


using Meltalix.Data.Items;
using Meltalix.Data.ProgramFkItems;
using Meltalix.Data.Interfaces;
using Meltalix.App;
using Meltalix.Business;
using Meltalix.DB.Model;
using Meltalix.Lang;


using Common.Functions;
using Common.Optima;
using Common.Optima.Dialogs.UI;
using Common.Enums;

using Fk.Insert;
using Fk.Insert.DB;
using Common.Scan.Classes;
using Common.FK.Items;
using Common.Scan.ViewControl;
using Fk.InsertNexoV2;
using Common.Scaning;
using DevExpress.XtraGrid.Views.Layout;

namespace Common.Scan.View.ViewControl
{
    public partial class BaseOptimaControl : CoreView, ICoreControl
    {
        /// <summary>
        /// Creates a VAT register record from the form and the given arguments and returns it, with
        /// no positions added. It throws when the control is not in edit mode, so it only ever
        /// produces a new record. kontrahentOptima is read without a null check, so CheckForm
        /// should have passed first.
        /// </summary>
        public virtual CDNRVAT.VAT NewDocument(AdoSession Sesja, int wewnetrzny, VAT powiazany_dok, string rejestr,
            int rozliczac_vat, bool jpk, int typ, int export, int rozliczac_ue, ValueItem waluta, KategoriaKodOpisClass kategoria, string kategoria_opis)
        {
            CDNBase.ICollection Rejestry;

            // AddNew on this collection creates the record inside the session that Sesja
            // represents.
            Rejestry = (CDNBase.ICollection)Sesja.CreateObject("CDN.RejestryVAT", null);
            var forma_platnosci = Optima.GetFormaPlatnosci(formaPlatnosciEdit.Text);
            CDNRVAT.VAT RejestrVAT;
            if (edit) // nowy dokument
                RejestrVAT = (CDNRVAT.VAT)Rejestry.AddNew();
            else
                throw new Exception("Nie można zapisać faktury z obecnym statusem");

            RejestrVAT.Podmiot = (IPodmiot)Optima.GetKontrahentById<IKontrahent>(kontrahentOptima.ID);
            if (edit)
            {
                RejestrVAT.Typ = typ;
            }
            if (kategoria != null)
            {
                RejestrVAT.Kategoria = (CDNHeal.Kategoria)Optima.GetKategoriaByID(kategoria.ID);
                RejestrVAT.KategoriaOpis = kategoria_opis;
            }

            RejestrVAT.Rejestr = rejestr;
            RejestrVAT.Dokument = fvatNrEdit.Text;
            // A purchase register takes separate entry, operation, issue, tax-obligation and
            // deduction dates. A sales register uses the invoice date for both the entry and issue
            // dates and sets no deduction date.
            if (typ_rejestru == TypRejestru.Zakupu)
            {
                RejestrVAT.DataZap = dataFvatEdit.DateTime;
                RejestrVAT.DataOpe = dataZakupuEdit.DateTime;
                RejestrVAT.DataWys = dataWystEdit.DateTime;
                RejestrVAT.DataObowiazkuPodatkowego = obowPodatEdit.DateTime;
                RejestrVAT.DataPrawaOdliczenia = prawoDoOdlEdit.DateTime;
            }
            else
            {
                RejestrVAT.DataObowiazkuPodatkowego = obowPodatEdit.DateTime;
                RejestrVAT.DataZap = dataFvatEdit.DateTime;
                RejestrVAT.DataWys = dataFvatEdit.DateTime;
                RejestrVAT.DataOpe = dataZakupuEdit.DateTime;
            }
            // Convert.ToInt32 turns a bool into 1 or 0, which is how the register stores these
            // flags.
            RejestrVAT.JPK_FA = Convert.ToInt32(jpk);
            RejestrVAT.CzyZaplacono = Convert.ToInt32(zaplaconoCheck.Checked);
            RejestrVAT.Wewnetrzna = wewnetrzny;
            RejestrVAT.RozliczacVATUE = rozliczac_ue;
            RejestrVAT.MetodaKasowa = Convert.ToInt32(metodaKasowaCheck.Checked);
            RejestrVAT.SplitPay = Convert.ToInt32(podzielnaPlatnoscCheck.Checked);

            AddAttributes(RejestrVAT);

            // The payer is resolved by the akronim of the selected row. If there is no row, or the
            // lookup returns null, the payer is left unset and no error is raised.
            if (platnikEdit.EditValue != null)
            {
                var kont = platnikEdit.GetSelectedDataRow() as KontrahentItem;
                if (kont != null)
                {
                    var platnik = Optima.GetKontrahentByAkronim(kont.Akronim);
                    if (platnik != null)
                        RejestrVAT.Platnik = (IPodmiot)platnik;
                }
            }
            RejestrVAT.FormaPlatnosci = forma_platnosci;
            // The currency is applied only when both the item and its lookup are non-null;
            // otherwise the register keeps its default currency.
            UstawWalute(RejestrVAT, waluta, DataKursu);
                 
            // The payer's bank account is copied only for the payment form whose lowercased name
            // is "przelew", and only when the customer has an account number.
            if (formaPlatnosciEdit.SelectedItem.ToString().ToLower() == "przelew" && (!string.IsNullOrEmpty(kontrahentOptima.KontoBankowe)))
            {
                RejestrVAT.PlatnikRachunekNr = kontrahentOptima.KontoBankowe;
            }

            // For a correction, KorektaDo takes the corrected document number from korektaEdit.
            if (korektaCheck.Checked)
            {
                RejestrVAT.Korekta = 1;
                RejestrVAT.KorektaDo = korektaEdit.Text;
            }

            // Links the new record to the related document through that document's ID.
            if (powiazany_dok != null)
            {
                RejestrVAT.VanOrgID = powiazany_dok.ID;
            }

            RejestrVAT.Export = export;
            //remove pozycje
            if (!edit)
            {
                foreach (VATElement el in RejestrVAT.Elementy)
                {
                    RejestrVAT.Elementy.Delete(el);
                }
            }

            RejestrVAT.Termin = this.terminEdit.DateTime;
            RejestrVAT.RozliczacVAT = rozliczac_vat;

            // The declaration period is written only when the VAT settlement checkbox is ticked;
            // otherwise the register keeps its own value.
            if (this.rozlDekVatCheck.Checked)
            {
                RejestrVAT.DeklRokMies = okresVatEdit.RokMiesiac;
            }

            // When no row is selected, rodzaj is null, the lifted comparison below is false, and
            // the OSS country code is not set.
            var rodzaj = rodzajTransEdit.GetSelectedDataRow() as DaneClass;
            if (rodzaj?.Wartosc == 10)
            // ustawiamy kod kraju dla OSS (unijna sprzedaż ) na podstawie kontrahenta
            {
                RejestrVAT.KodKrajuOSS = kontrahentOptima.IsoCode;
            }
            // dodanie kodów JPK V7
            Fk.Optima.Creators.RejestrVatCretor.AddKodyJpkVAT(RejestrVAT, kodyJpkInput.SelectedKodyJpk);
            return RejestrVAT;
        }

        /// <summary>
        /// Sets the VAT currency, rate date and net-VAT mode only when the item resolves to a
        /// currency. If waluta is null or the lookup fails, the register is left unchanged.
        /// </summary>
        protected void UstawWalute(CDNRVAT.VAT rejestr_vat, ValueItem waluta, DateTime data_kursu)
        {
            if (waluta != null)
            {
                var wal = Optima.GetWalutaByID((int)waluta.Id);
                if (wal != null)
                {
                    rejestr_vat.WalutaDoVAT = wal;
                    rejestr_vat.DataKurDoVAT = data_kursu;
                    rejestr_vat.TrybNettoVAT = Convert.ToInt32(platnoscVatwPlnCheck.Checked);
                }
            }
        }

        /// <summary>
        /// Adds one element per item in pozycje, each created by AddNew on the register's element
        /// collection and then filled by DodajJeden. The foreach cast requires every item to be a
        /// PozycjaClass, or it throws InvalidCastException.
        /// </summary>
        protected void DodajElementyDoRejestru(VAT RejestrVAT, IList pozycje)
        {
            CDNBase.ICollection VATELEM = RejestrVAT.Elementy;
            foreach (PozycjaClass pos in pozycje)
                DodajJeden((VATElement)VATELEM.AddNew(), pos);
        }

        /// <summary>
        /// Copies one position into a register element. Each category is looked up by its code only
        /// when that code is non-empty, and the rate object is created with a filter built from
        /// IDStawkaVat.
        /// </summary>
        protected void DodajJeden(VATElement Element, PozycjaClass poz)
        {
            if (!string.IsNullOrEmpty(poz.Kategoria))
            {
                var kat = (CDNHeal.Kategoria)Optima.GetKategoria(poz.Kategoria);
                Element.Kategoria = kat;
                Element.KatOpis = poz.KategoriaOpis;
            }
            if (!string.IsNullOrEmpty(poz.Kategoria2))
            {
                var kat = (CDNHeal.Kategoria)Optima.GetKategoria(poz.Kategoria2);
                Element.Kategoria2 = kat;
                Element.Kat2Opis = poz.KategoriaOpis2;
            }
            Element.Netto = poz.Netto;
            Element.StawkaObj = (CDNHeal2.CfgStawka)Optima.Sesja.CreateObject("CDN.CfgStawki", "Kon_KonID='" + poz.IDStawkaVat?.ToString() + "'");
            Element.VAT = poz.VAT;
            Element.RodzajZakupu = poz.RodzajID;
            Element.Odliczenia = poz.OdliczeniaID;
            // The KPR column is set only for IDs of 0 or more, so a negative KolumnaID such as -1
            // leaves the element's column untouched.
            if (poz.KolumnaID > -1)
            {
                Element.KolumnaKPR = poz.KolumnaID;
            }
        }

        /// <summary>
        /// Copies every element of base_rejestr into a new element of rejestr, one AddNew per
        /// source element.
        /// </summary>
        protected void ZmienPozycjeWNT(VAT rejestr, VAT base_rejestr)
        {
            foreach (IVATElement elem in base_rejestr.Elementy)
            {
                ZmienJedenWNT((IVATElement)rejestr.Elementy.AddNew(), elem);
            }
        }

        /// <summary>
        /// Fills a new element from a source element. Any exception while reading the category is
        /// swallowed, so the element is still copied without one.
        /// </summary>
        protected void ZmienJedenWNT(IVATElement Element, IVATElement element_base)
        {
            try
            {
                if(element_base.Kategoria != null)
                {
                    Element.Kategoria = element_base.Kategoria;
                    Element.KatOpis = element_base.KatOpis;
                }
            }
            catch { }

            // The amount comes from the source's NettoSys rather than its Netto.
            Element.Netto = element_base.NettoSys;
            // The rate is taken from the first configured rate whose Wartosc is 23. If none
            // matches, StawkaObj stays unset.
            var stawki = Optima.NazwyStawekVat.FirstOrDefault(t => t.Wartosc == 23);
            if (stawki != null)
            {
               Element.StawkaObj = (CDNHeal2.CfgStawka)Optima.Sesja.CreateObject("CDN.CfgStawki", "Kon_KonID='" + stawki.ID.ToString() + "'");
            }
            Element.RodzajZakupu = element_base.RodzajZakupu;
            Element.Odliczenia = element_base.Odliczenia;
            Element.Netto = element_base.NettoSys;
        }

        /// <summary>
        /// Each attribute collection is rebuilt only when atrybuty_optima holds a list for its key.
        /// Collections without a key keep their existing attributes.
        /// </summary>
        protected void AddAttributes(VAT rvat)
        {
            if (atrybuty_optima.ContainsKey(AtrybutOptima.Document))
                AddAtrybutDoc(atrybuty_optima[AtrybutOptima.Document], rvat);
            if (atrybuty_optima.ContainsKey(AtrybutOptima.JpkVAT))
                AddAtrybutyJpkVAT(atrybuty_optima[AtrybutOptima.JpkVAT], rvat);
            if (atrybuty_optima.ContainsKey(AtrybutOptima.JpkFA))
                AddAtrybutyJpkFA(atrybuty_optima[AtrybutOptima.JpkFA], rvat);
        }

        /// <summary>
        /// Clears the document attributes and re-adds one per item in dane. DateTime values go
        /// through ToLegacyDate before ToString; any other value is stored as its ToString text.
        /// </summary>
        protected void AddAtrybutDoc(List<AttributeOptimaClass> dane, VAT rvat)
        {
            foreach (AtrybutVAT attr in rvat.Atrybuty)
            {
                rvat.Atrybuty.Delete(attr);
            }
            foreach (var item in dane)
            {
                CDNTwrb1.IDokAtrybut attr = (CDNTwrb1.IDokAtrybut)rvat.Atrybuty.AddNew();
                attr.DeAID = item.ID;
                if (item.Wartosc.GetType() == typeof(DateTime))
                {
                    attr.Wartosc = ((DateTime)item.Wartosc).ToLegacyDate().ToString();
                }
                else
                {
                    attr.Wartosc = item.Wartosc.ToString();
                }
            }
        }

        /// <summary>
        /// Same replace-all pattern as AddAtrybutDoc, for the JPK_VAT collection, with TypJPK set
        /// to 1 on each added attribute.
        /// </summary>
        protected void AddAtrybutyJpkVAT(List<AttributeOptimaClass> dane, VAT rvat)
        {
            foreach (AtrybutVAT attr in rvat.AtrybutyJPKVAT)
            {
                rvat.AtrybutyJPKVAT.Delete(attr);
            }
            foreach (var item in dane)
            {
                CDNTwrb1.IDokAtrybut attr = (CDNTwrb1.IDokAtrybut)rvat.AtrybutyJPKVAT.AddNew();
                attr.DeAID = item.ID;
                attr.TypJPK = 1;
                if (item.Wartosc.GetType() == typeof(DateTime))
                {
                    attr.Wartosc = ((DateTime)item.Wartosc).ToLegacyDate().ToString();
                }
                else
                {
                    attr.Wartosc = item.Wartosc.ToString();
                }
            }
        }

        /// <summary>
        /// Same replace-all pattern as AddAtrybutDoc, for the JPK_FA collection, with TypJPK set to
        /// 2 on each added attribute.
        /// </summary>
        protected void AddAtrybutyJpkFA(List<AttributeOptimaClass> dane, VAT rvat)
        {
            foreach (AtrybutVAT attr in rvat.AtrybutyJPKFA)
            {
                rvat.AtrybutyJPKFA.Delete(attr);
            }
            foreach (var item in dane)
            {
                CDNTwrb1.IDokAtrybut attr = (CDNTwrb1.IDokAtrybut)rvat.AtrybutyJPKFA.AddNew();
                attr.DeAID = item.ID;
                attr.TypJPK = 2;
                if (item.Wartosc.GetType() == typeof(DateTime))
                {
                    attr.Wartosc = ((DateTime)item.Wartosc).ToLegacyDate().ToString();
                }
                else
                {
                    attr.Wartosc = item.Wartosc.ToString();
                }
            }
        }

        /// <summary>
        /// Runs every check rather than stopping at the first failure, and shows one error dialog
        /// listing all the problems. For example, an empty invoice number plus no currency gives a
        /// two-line message, and false is returned.
        /// </summary>
        public bool CheckForm()
        {
            bool result = true;
            string msg = string.Empty;
            if (kontrahentOptima == null)
            {
                msg += "Sprawdź dane kontrahenta\n";
                result = false;
            }
            if (string.IsNullOrEmpty(fvatNrEdit.Text))
            {
                msg += "Numer faktury jest pusty\n";
                result = false;
            }
            if (string.IsNullOrEmpty(formaPlatnosciEdit.Text))
            {
                msg += "Pusta forma płatności\n";
                result = false;
            }
            if (rodzajTransEdit.EditValue == null)
            {
                msg += "Wybierz rodzaj transakcji\n";
                result = false;
            }

            if (pozycjaClassBindingSource.Count == 0)
            {
                msg += "Brak pozycji dokumentu\n";
                result = false;
            }

            if (Waluta == null)
            {
                msg += "Wybierz walutę\n";
                result = false;
            }
            if (!string.IsNullOrEmpty(msg))
            {
                CommonDialogs.MessageBoxError(msg);
            }
            return result;
        }
        /// <summary>
        /// Default factory for callers that need a register object; it returns an empty VATClass
        /// and ignores Sesja. Overrides can supply a different one.
        /// </summary>
        public virtual VAT AddRejestr(AdoSession Sesja)
        {
            return new VATClass();
        }
        #region Zdarzenia kontrolek
        /// <summary>
        /// Toggling the correction flag enables the corrected-number editor and forces every
        /// position negative, or back to positive.
        /// </summary>
        private void KorektaCheck_CheckedChanged(object sender, EventArgs e)
        {
            korektaEdit.Enabled = korektaCheck.Checked;
            AbsPozycje(korektaCheck.Checked ? -1 : 1);
        }

        /// <summary>
        /// Sets each position's Netto to its absolute value times c. For example, 120 with c = -1
        /// gives -120, and -120 with c = 1 gives 120. Repeating the same sign has no further
        /// effect. RefreshData makes the grid show the new values.
        /// </summary>
        protected void AbsPozycje(int c)
        {
            foreach (PozycjaClass p in pozycjaClassBindingSource.List)
            {
                p.Netto = Math.Abs(p.Netto) * c;
            }
            pozycjeView.RefreshData();
        }

        public void CreateKontrahent()
        {
            CreateKontrahent(null);
        }
        /// <summary>
        /// Does nothing once a customer is selected. Otherwise it opens the customer creation,
        /// prefilled from knt when given.
        /// </summary>
        public void CreateKontrahent(MeltalixOCR.DaneFaktury.Kontrahent knt)
        {
            if (kontrahentOptima != null)
                return; //jeżeli dodano juz kontrahenta wyjdz z procedury
            if (knt != null)
            {
                kontrahentInput.CreateKontrahent(knt);
                return;
            }
            kontrahentInput.CreateKontrahent();
            return;

        }

        /// <summary>
        /// Dispatches on the button Tag: "AddKat" creates a category, and "katToKnt" assigns the
        /// selected category to the current customer after a confirmation. Buttons without a Tag
        /// are ignored.
        /// </summary>
        private void KategoriaEdit_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Tag == null) return;
            if (e.Button.Tag.ToString() == "AddKat")
            {
                CreateKategoria();
            }
            else if (e.Button.Tag.ToString() == "katToKnt")
            {
                KategoriaKodOpisClass kat = kategoriaEdit.GetSelectedDataRow() as KategoriaKodOpisClass;
                if (kat == null || kontrahentOptima == null)
                {
                    CommonDialogs.MessageBoxInfo(MainLang.category_add_customer_info);
                    return;
                }
                if (CommonDialogs.MessageBoxYesNo(string.Format(MainLang.category_add_customer_quest, kat.Kod, kontrahentOptima.Akronim)) == DialogResult.No)
                {
                    return;
                }
                // The result of AddKategoriaToKnt decides whether the success or the error message
                // is shown.
                if (this.Optima.AddKategoriaToKnt(this.kontrahentOptima, kat, this.typ_rejestru))
                {
                    CommonDialogs.MessageBoxInfo(MainLang.category_add_customer);
                }
                else
                    CommonDialogs.MessageBoxError(MainLang.error_category_add);
            }
        }

        /// <summary>
        /// Opens the category dialog. After OK, it reloads the category lists and selects the newly
        /// created category by its ID.
        /// </summary>
        public void CreateKategoria()
        {
            KategoriaDialog kat = new KategoriaDialog(Optima);
            if (kat.ShowDialog() == DialogResult.OK)
            {
                CreateKategoriaAfter(kat.Kategoria.ID);
            }
        }

        /// <summary>
        /// Reloads the category sources for the current register type and selects the given ID.
        /// Despite the parameter name, the value passed in from CreateKategoria is a category ID.
        /// </summary>
        protected void CreateKategoriaAfter(int kntId)
        {
            // The data source is cleared before it is reassigned, so the lookup picks up a list
            // that may be the same object but now holds the new category.
            this.kategoriaEdit.Properties.DataSource = null;

            List<KategoriaKodOpisClass> kats = null;

            if ((typ_rejestru == TypRejestru.Zakupu))
            {
                kats = Optima.KategorieListZakup;
            }
            else
            {
                kats = Optima.KategorieListSprzedaz;
            }

            this.kategoriaEdit.Properties.DataSource = kats;
            this.kategoriaEdit.Properties.ForceInitialize();

            // kategoriaItem is rebuilt from the same list, holding only the category codes.
            kategoriaItem.Items.Clear();

            kategoriaItem.Items.AddRange(kats.Select(k => k.Kod).ToList());

            kategoriaEdit.EditValue = kntId;
        }

        /// <summary>
        /// With no currency selected, the VAT-in-PLN option is cleared and disabled. With the
        /// default currency, the rate date is disabled as well. Any other currency enables both.
        /// </summary>
        private void WalutaEdit_EditValueChanged(object sender, EventArgs e)
        {
            ValueItem val = walutaEdit.GetSelectedDataRow() as ValueItem;
            if (val == null)
            {
                platnoscVatwPlnCheck.Checked = false;
                platnoscVatwPlnCheck.Enabled = false;
                return;
            }

            if ((int)val.Id == (int)Optima.WalutaDomyslna.Id)
            {
                dataKursuEdit.Enabled = false;
                platnoscVatwPlnCheck.Checked = false;
                platnoscVatwPlnCheck.Enabled = false;
            }
            else
            {
                platnoscVatwPlnCheck.Enabled = true;
                dataKursuEdit.Enabled = true;
            }

        }

        /// <summary>
        /// Sets the exchange-rate date to the day before the issue date, for example 10 March
        /// becomes 9 March. An empty issue date, which reads as DateTime.MinValue, is skipped.
        /// </summary>
        private void DataWystEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (dataWystEdit?.DateTime > DateTime.MinValue)
            {
                dataKursuEdit.DateTime = dataWystEdit.DateTime.AddDays(-1);
            }
        }

        /// <summary>
        /// The "Calc" button fetches the rate for the selected currency on the chosen rate date and
        /// shows it in kwotaKursuLabel with a " PLN" suffix.
        /// </summary>
        private void DataKursuEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Tag == null)
                return;
            if (e.Button.Tag.ToString() == "Calc")
            {
                // With no currency selected there is no rate to calculate.
                if (Waluta == null)
                    return;
                var waluta = Optima.GetWalutaClassByID((int)Waluta.Id);
                if (waluta != null)
                {
                    kwotaKursuLabel.Text = Optima.PobierzKursDnia(waluta, dataKursuEdit.DateTime).ToString() + " PLN";
                }
            }

        }
        /// <summary>
        /// Flips the button's bool Tag and swaps its image. A true Tag switches the button to image
        /// 1 and then becomes false, and a false Tag switches it to image 0. A null Tag leaves the
        /// button as it is.
        /// </summary>
        private void GroupControl2_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
        {
            if (e.Button.Properties.Tag == null)
                return;
            if ((bool)e.Button.Properties.Tag == true)
            {
                e.Button.Properties.Image = imageCollection1.Images[1];
            }
            else
            {
                e.Button.Properties.Image = imageCollection1.Images[0];
            }
            e.Button.Properties.Tag = !(bool)e.Button.Properties.Tag;
        }
        #endregion

        #region Dane z FK
        /// <summary>
        /// Loads register df.IdDokProgramFK into the form. Any exception is shown to the user as an
        /// error message rather than thrown, and a register that cannot be found leaves the
        /// controls unchanged.
        /// </summary>
        public void GetDataFromFK(Meltalix.DB.Model.DaneFaktury df)
        {
            try
            {
                if (!edit)
                {
                    SetReadOnly();
                }

                var session = Optima.CreateAdoSession();
                rejestrVat_Edit = Optima.GetRejestrVatByID(df.IdDokProgramFK, session);
                if (rejestrVat_Edit == null)
                    return;
                // Fills atrybuty_optima from the register, so a later AddAttributes call writes
                // the same attributes back.
                atrybuty_optima.Add(AtrybutOptima.Document, GetAttributesFromFK(rejestrVat_Edit.Atrybuty, Optima.AtrybutyDoc));
                atrybuty_optima.Add(AtrybutOptima.JpkVAT, GetAttributesFromFK(rejestrVat_Edit.AtrybutyJPKVAT, Optima.AtrybutyJpkVAT));
                atrybuty_optima.Add(AtrybutOptima.JpkFA, GetAttributesFromFK(rejestrVat_Edit.AtrybutyJPKFA, Optima.AtrybutyJpkFA));

                // The customer is matched by ID in the cached list. If it is not found, the input
                // stays unselected but still becomes read-only.
                kontrahentOptima = Optima.KontrahenciList.FirstOrDefault(a => a.ID == rejestrVat_Edit.Podmiot.ID);
                if (kontrahentOptima != null)
                    kontrahentInput.SetSelectedKontahent(kontrahentOptima.ID);
                kontrahentInput.ReadOnly();
                rejestrEdit.Text = rejestrVat_Edit.Rejestr;
                fvatNrEdit.Text = rejestrVat_Edit.NumerPelny;
                korektaCheck.Checked = rejestrVat_Edit.Korekta == 1;
                korektaEdit.Text = rejestrVat_Edit.KorektaDo;

                dataFvatEdit.EditValue = rejestrVat_Edit.DataZap;
                dataZakupuEdit.EditValue = rejestrVat_Edit.DataOpe;
                dataWystEdit.EditValue = rejestrVat_Edit.DataWys;
                prawoDoOdlEdit.EditValue = rejestrVat_Edit.DataPrawaOdliczenia;
                obowPodatEdit.EditValue = rejestrVat_Edit.DataObowiazkuPodatkowego;

                terminEdit.EditValue = rejestrVat_Edit.Termin;
                rozlDekVatCheck.Checked = rejestrVat_Edit.RozliczacVAT == 1;
                platnoscVatwPlnCheck.Checked = rejestrVat_Edit.TrybNettoVAT == 1;
                // The declaration period is restored only when a month is stored, and it is set to
                // the first day of that month.
                if (rejestrVat_Edit.DeklMiesiacVAT > 0)
                    okresVatEdit.DataValue = new DateTime(rejestrVat_Edit.DeklRokVAT, rejestrVat_Edit.DeklMiesiacVAT, 1);

                if (rejestrVat_Edit.FormaPlatnosci != null)
                    formaPlatnosciEdit.SelectedItem = rejestrVat_Edit.FormaPlatnosci.Nazwa;
                // The transaction type editor takes the Export value, the same field NewDocument
                // fills from its export argument.
                rodzajTransEdit.EditValue = rejestrVat_Edit.Export;
                zaplaconoCheck.Checked = Convert.ToBoolean(rejestrVat_Edit.CzyZaplacono);
                jpkCheck.Checked = Convert.ToBoolean(rejestrVat_Edit.JPK_FA);
                metodaKasowaCheck.Checked = Convert.ToBoolean(rejestrVat_Edit.MetodaKasowa);
                // waluta
                if (rejestrVat_Edit.Waluta != null)
                {
                    walutaEdit.EditValue = rejestrVat_Edit.Waluta.ID;
                }

                // Matches the header button image to the JPK_FA flag, using the same image that
                // GroupControl2_CustomButtonClick uses for the toggled state.
                if (!Convert.ToBoolean(rejestrVat_Edit.JPK_FA))
                {
                    dokumentGroup.CustomHeaderButtons[0].Properties.Image = imageCollection1.Images[1];
                }

                // wczyt Kody z JPK V7
                List<string> SelectedKodyJPK = new List<string>();
                // The stored JPK V7 code strings are collected and used to preselect the matching
                // items in kodyJpkInput.
                foreach (CDNHeal.DokKodyJPKV7 dok in rejestrVat_Edit.KodyJPKV7)
                {
                    SelectedKodyJPK.Add(dok.Kod);
                }
                kodyJpkInput.SelectItemsByKod(SelectedKodyJPK);

                // wczyt Kategorii do rejestru
                try
                {
                    // Any exception while reading the header category is swallowed, which leaves
                    // the category editors as they were.
                    kategoriaEdit.EditValue = ((Kategoria)rejestrVat_Edit.Kategoria).ID;
                    kategoriaOpisEdit.Text = rejestrVat_Edit.KategoriaOpis;
                }
                catch { }

                // wczyt elementów rejestru
                int i = 0;
                pozycjaClassBindingSource.Clear();
                // Each register element becomes one PozycjaClass. Its category and description
                // come from the header editors just filled, not from the element's own category.
                foreach (VATElement el in rejestrVat_Edit.Elementy)
                {
                    PozycjaClass poz = new PozycjaClass(Optima)
                    {
                        Netto = el.Netto,
                        Kategoria = kategoriaEdit.Text,
                        IDStawkaVat = el.StawkaObj != null ? ((CDNHeal2.ICfgStawka)el.StawkaObj)?.ID : null,
                        KategoriaOpis = kategoriaOpisEdit.Text,
                        OdliczeniaID = el.Odliczenia,
                        RodzajID = el.RodzajZakupu,
                        KolumnaID = el.KolumnaKPR,
                        VAT = el.VAT,
                    };
                    // The second category is read per element, and a failure to read it is
                    // ignored.
                    try
                    {
                        if (el.Kategoria2 != null)
                        {
                            poz.Kategoria2 = ((IKategoria)el.Kategoria2).Kod;
                            poz.KategoriaOpis2 = el.Kat2Opis;
                        }
                    }
                    catch { }
                    pozycjaClassBindingSource.Add(poz);
                    i++;
                }
                // A register with a KprID above 0 makes the form read-only, even in edit mode.
                if (rejestrVat_Edit.KprID > 0)
                {
                    SetReadOnly();
                }
            }
            catch (Exception ex)
            {
                CommonDialogs.MessageBoxError(ex.Message);
            }
        }
        #endregion
    }
}
