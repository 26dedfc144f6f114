/*
 * Opens an accounting-program session, shows a selection dialog bound to it, returns what the user
 * picked, and logs out afterwards. The three configuration-driven helpers log in through
 * LoginToFk, which reads the main database from configuration and returns null after an info
 * message when none is set. Callers then return empty values without opening a dialog.
 * PowiazKlientaBiura logs in directly instead, switches to the accounting office's firm, and
 * writes the chosen client onto the contractor.
 */
using Common.Enums;
using Common.FK.Core;
using Common.UI;
using DevExpress.XtraEditors;
using Meltalix.Business;
using Meltalix.DB;
using Meltalix.DB.Model;
using System.Windows.Forms;

namespace Common.CRM.View
{
    public static class Extensions
    {
        /// <summary>
        /// Returns an empty string if login fails or the dialog is not confirmed with OK. Logout
        /// happens after the dialog whatever its outcome.
        /// </summary>
        public static string PobierzDefDokDoKlienta(ContextApp contextApp) 
        {
            string defDoc = string.Empty;

            var fkProgram = LoginToFk(contextApp);
            if (fkProgram == null) { return defDoc; }

            Dialogs.DefDokSprzDialog frm = new Dialogs.DefDokSprzDialog(fkProgram);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                defDoc = frm.DefDok;
            }

            fkProgram.Wyloguj();

            return defDoc;
        }

        /// <summary>
        /// Item1 holds the document definition and Item2 the payment form. Both are empty on failed
        /// login or when the dialog is cancelled.
        /// </summary>
        public static (string, string) PobierzParamsFaktobot(Kontrahenci knt, ContextApp contextApp)
        {
            (string, string) client = (string.Empty, string.Empty);

            var fkProgram = LoginToFk(contextApp);
            if (fkProgram == null) { return ("", ""); }

            Dialogs.FaktobotClientConfigDialog frm = new Dialogs.FaktobotClientConfigDialog(knt, fkProgram) { Context = contextApp};
            var res = frm.ShowDialog();
            if (res == DialogResult.OK)
            {
                client.Item1 = frm.DefDok;
                client.Item2 = frm.FormaPlatn;
            }

            fkProgram.Wyloguj();

            return client;
        }

        public static Meltalix.Data.Interfaces.IProgramFKClass LoginToFk(ContextApp contextApp)
        {
            // The setting is read through the caller's database session, so a session must be open
            // before any of these helpers run.
            string fkDatabase = ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.FaktobotFkGlownaBaza, contextApp.DbSession);
            if (string.IsNullOrEmpty(fkDatabase))
            {
                CommonDialogs.MessageBoxInfo("Brak ustawionej bazy głównej do wystawienia faktur.\nUstaw bazę w konfiguracji Meltalix(Faktobot)");
                return null;
            }

            return LoginFkCore.LoginFirm(contextApp, fkDatabase);
        }

        public static string FaktobotZmienKodPozycjePodst(ContextApp context)
        {
            var fkProgram = LoginToFk(context);
            if (fkProgram == null) { return string.Empty; }
            var frm = new Dialogs.CennikFkWybierzDialog(fkProgram) { Context = context };
            // Cancelling yields an empty code, the same value a failed login returns.
            string kod = frm.ShowDialog() == DialogResult.OK ? frm.CennikKod : string.Empty;
            fkProgram.Wyloguj();

            return kod;
        }

        public static string PowiazKlientaBiura(this Kontrahenci knt, ContextApp contextApp)
        {
            var fkProgram = LoginFkCore.Login(contextApp, false);
            if(fkProgram == null) { return string.Empty; }
            // Selects the firm named by the office's Optima login. If the switch fails, the
            // program's error text is shown and an empty string is returned.
            if(!fkProgram.ZmienFirme(new Meltalix.Data.Items.ZmienFirmeParam(contextApp.BiuroRachunkowe.OptimaLogin))) { CommonDialogs.MessageBoxError(fkProgram.Error); return string.Empty; }

            string client = string.Empty;
            Dialogs.ChooseOfficeClientDialog frm = new Dialogs.ChooseOfficeClientDialog(fkProgram, knt) { Context = contextApp };
            if (frm.ShowDialog() == DialogResult.OK)
            {
                client = frm.SelectedKontrahent.Akronim;

                // Code, ID and email are saved in one commit. The email is copied only when the
                // contractor has none and the selected client has one, so an existing address is
                // never replaced.
                using (var transaction = contextApp.DbSession.BeginTransaction())
                {
                    knt.BazaBiuraKod = frm.SelectedKontrahent.Akronim;
                    knt.BazaBiuraID = frm.SelectedKontrahent.ID.ToString();
                    if (string.IsNullOrEmpty(knt.Email) && !string.IsNullOrEmpty(frm.SelectedKontrahent.Email)) { knt.Email = frm.SelectedKontrahent.Email; }
                    contextApp.DbSession.Update(knt);
                    transaction.Commit();
                }
            }
            fkProgram.Wyloguj();
            return client;
        }
    }
}
