using Meltalix.DB.Model;
using System.IO;

namespace Common.Scan.Classes
{
    /// <summary>
    /// The folders of a client's purchase and sale documents under its folder.
    /// </summary>
    public class ClientMainPathGenerator
    {
        public ClientPath ZakupPath { get; }
        public ClientPath SprzedazPath { get; }

        public ClientMainPathGenerator(Kontrahenci klient)
        {
            ZakupPath = new ClientPath { TmpDirFull = Path.Combine(klient.FolderPath, "Zakup", "Tmp") };
            SprzedazPath = new ClientPath { TmpDirFull = Path.Combine(klient.FolderPath, "Sprzedaz", "Tmp") };
        }
    }
}
