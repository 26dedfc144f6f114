using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.UI.Dialogs;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// Drives the login dialog the code shows next as a user would: company, user and password,
    /// then OK. A message shown instead (a failed sign-in) is closed, and the dialog with it. The
    /// tests that use it set the static ContextApp.PROGRAM_TYP, so they run one at a time.
    /// </summary>
    public static class LoginDialogs
    {
        public const string Collection = "ContextApp.PROGRAM_TYP";

        public static IEnumerable<T> All<T>(Control c) => c.Controls.Cast<Control>().SelectMany(x => All<T>(x).Concat(x is T t ? new[] { t } : new T[0]));

        public static void SignInOnNextDialog(string firma, string user, string pass, Action<Form> fill = null)
        {
            var timer = new Timer { Interval = 100 };
            bool pressed = false;
            timer.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                forms.Where(f => !(f is BaseOkDialog)).ToList().ForEach(f => f.Close());
                var dlg = forms.OfType<BaseOkDialog>().FirstOrDefault();
                if (dlg == null || pressed)
                    return;
                pressed = true;
                fill?.Invoke(dlg);
                All<ComboBox>(dlg).First(c => c.Items.Contains(firma)).SelectedItem = firma;
                All<TextBox>(dlg).First(t => !t.UseSystemPasswordChar).Text = user;
                All<TextBox>(dlg).Single(t => t.UseSystemPasswordChar).Text = pass;
                All<Button>(dlg).Single(b => b.Text == "OK").PerformClick();
                timer.Dispose();
                if (dlg.DialogResult != DialogResult.OK)
                    dlg.Close();
            };
            timer.Start();
        }
    }

    [CollectionDefinition(LoginDialogs.Collection)]
    public class ProgramTypCollection
    {
    }
}
