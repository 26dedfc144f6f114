using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Enums;
using Meltalix.Data.Items;
using Common.Scan.Classes;
using Common.Scan.View.Dialogs;
using Common.Scan.View.Modules;
using Common.Scan.ViewControl;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// The scanned-documents module on a shown window, logged in to a program for its client (made
    /// when the database has none), as a user works with it: a row opens in the document window,
    /// which the test may fill (BeforeSave, whose errors are kept with the messages) and which is
    /// then saved; message boxes are answered Yes (their texts kept) and the reverse-charge dialog
    /// confirmed.
    /// </summary>
    public sealed class ScanWindow : IDisposable
    {
        /// <summary>
        /// The module with its login step, grid and ribbon items open to the test.
        /// </summary>
        public class Panel : ScanPanelBase
        {
            public void Login(LoginFkDialogResult r) => InitLoginParameters(r);
            public GridView View => mainView;
            public void Click(string caption) => ribbon.Items.OfType<BarButtonItem>().First(i => i.Caption == caption).PerformClick();
            public List<ScanDataClass> Rows => Enumerable.Range(0, mainView.RowCount).Select(i => (ScanDataClass)mainView.GetRow(i)).ToList();
            public void Open(int row)
            {
                mainView.FocusedRowHandle = row;
                typeof(ScanPanelBase).GetMethod("EditFaktura", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { false });
            }
        }

        readonly Form host = new Form();
        readonly Panel panel = new Panel();
        readonly Timer answer = new Timer { Interval = 50 };
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly ContextApp context;

        public Panel Module => panel;
        public Kontrahenci Klient { get; }
        public List<string> Messages { get; } = new List<string>();
        /// <summary>Fills the document window's posting control before it is saved.</summary>
        public Action<CoreView> BeforeSave { get; set; }

        public ScanWindow(ContextApp context, string firma, string nip)
        {
            this.context = context;
            context.LoginUser = DataLoaders.GetUser(context.DbSession, "jan");
            Klient = DataLoaders.GetClient(context.DbSession, firma);
            if (Klient == null)
            {
                Klient = new Kontrahenci { OptimaLogin = firma, NIP = nip, FolderPath = Path.Combine(Path.GetTempPath(), "meltalix-scan-" + Guid.NewGuid().ToString("N")) };
                context.DbSession.Save(Klient);
            }
            panel.Context = context;
            panel.CreateMenu("Dokumenty skanowane");
            host.Controls.Add(panel);
            host.Show();
            answer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.DialogResult = f.AcceptButton != null && ((Button)f.AcceptButton).DialogResult == DialogResult.OK ? DialogResult.OK : DialogResult.Yes;
                    }
                    else if (f is OOOptimaDialog d && d.Visible && answered.Add(d))
                        d.BeginInvoke((Action)((Button)typeof(Common.UI.Dialogs.BaseOkDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).PerformClick);
                    else if (f is ScanViewerForm w && w.Visible && answered.Add(w))
                        w.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                BeforeSave?.Invoke(w.Controls.OfType<CoreView>().Single());
                            }
                            catch (Exception ex)
                            {
                                Messages.Add(ex.ToString());
                            }
                            if (!w.Zapisz()) w.Close();
                        }));
                }
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Dispose();
            host.Dispose();
        }

        /// <summary>
        /// A document of the client read from its scan, as the OCR leaves it in the program's database.
        /// </summary>
        public DaneFaktury Document(Faktura faktura, DaneFakturyType typ = DaneFakturyType.Zakupowa)
        {
            var df = new DaneFaktury
            {
                Kontrahent = Klient, DaneFakturyType = typ, Status = DaneFakturyStatus.OPEN, DataSkanowania = DateTime.Now,
                PrzetworzonoPlik = false, Local = true, Xml = Faktura.SerializeObject(faktura)
            };
            context.DbSession.Save(df);
            return df;
        }

        /// <summary>
        /// The cells of a posting control's line grid in the column of a field, as shown.
        /// </summary>
        public static List<DataGridViewCell> Cells(Control control, string field)
        {
            IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(d => new[] { d }.Concat(all(d)));
            foreach (var grid in all(control).OfType<DataGridView>())
                foreach (DataGridViewColumn column in grid.Columns)
                    if ((column.Tag as DevExpress.XtraGrid.Columns.GridColumn)?.FieldName == field)
                        return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column.Index]).ToList();
            return new List<DataGridViewCell>();
        }

        public void Login(IProgramFKClass program) => panel.Login(new LoginFkDialogResult
        {
            ProgramFK = program, DataOd = DateTime.Today.AddDays(-7), DataDo = DateTime.Today, OkresRoboczy = DateTime.Today, TypDokumentu = "Wszystkie"
        });

        /// <summary>
        /// Opens the document's row in the document window (saved there), then reads the row back
        /// from the database.
        /// </summary>
        public void Open(DaneFaktury df)
        {
            panel.Open(panel.Rows.FindIndex(r => r.DaneFaktury.ID == df.ID));
            context.DbSession.Refresh(df);
        }
    }
}
