using Common.Scan.Classes;
using Common.UI;
using Meltalix.Business;
using Meltalix.DB.Model;
using System.IO;
using System.Windows.Forms;

namespace Meltalix.Utils
{
    /// <summary>
    /// Puts document files into a client's folder where the OCR reads them.
    /// </summary>
    public static class ClientFileWrapper
    {
        /// <summary>
        /// Copies the file (or, with an empty path, the files the user picks) into the client's
        /// purchase folder, or the sale folder when the client scans sales and the user says so.
        /// A file of that name is kept unless nadpisz; usunZrodlo moves instead of copying.
        /// idFaktury is not used: new files are new documents.
        /// </summary>
        public static void CopyFile(ContextApp context, Kontrahenci klient, bool pytajOSprzedaz, int idFaktury, bool nadpisz, string plik, bool usunZrodlo)
        {
            string[] pliki = { plik };
            if (string.IsNullOrEmpty(plik))
            {
                using (var dlg = new OpenFileDialog { Multiselect = true, Filter = "PDF|*.pdf|Wszystkie pliki|*.*" })
                {
                    if (dlg.ShowDialog() != DialogResult.OK) return;
                    pliki = dlg.FileNames;
                }
            }

            var paths = new ClientMainPathGenerator(klient);
            var dir = pytajOSprzedaz && CommonDialogs.MessageBoxYesNo("Czy to dokumenty sprzedaży?") == DialogResult.Yes
                ? paths.SprzedazPath.TmpDirFull : paths.ZakupPath.TmpDirFull;
            Directory.CreateDirectory(dir);
            foreach (var p in pliki)
            {
                var cel = Path.Combine(dir, Path.GetFileName(p));
                if (File.Exists(cel) && !nadpisz) continue;
                File.Copy(p, cel, true);
                if (usunZrodlo) File.Delete(p);
                context.AddLog($"Skopiowano plik {p} -> {cel}");
            }
        }
    }
}
