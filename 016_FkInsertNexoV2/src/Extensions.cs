using Fk.InsertNexo.ApiItems;
using Meltalix.App;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Diagnostics;
using System.IO;

namespace Fk.InsertNexoV2
{
    public static partial class Extensions
    {
        public static Process NexoApiProcess { get; set; }

        /// <summary>
        /// Starts the helper service only when no process with this name is running; either way
        /// context.ApiProcess ends up set to the process used.
        /// </summary>
        public static void RunProcessIfNotExtst(this IContextApp context, InsertNexoV2Class nexo)
        {
            string name = "NexoApi";
            var filePath = Path.Combine(MobConstants.START_APP_PATH, "nexo", name + ".exe"); //sciezka do aplikacji
            var process = Process.GetProcessesByName(name); //pobiera liste procesow z podana nazwa
            if (process.Length == 0) //jezeli proces nie wystepuje
            {
                if (!File.Exists(filePath))
                    throw new Exception($"Plik nexoapi.exe nie istnieje pod wskazaną ścieżką.");

                context.ApiProcess = new Process();
                context.ApiProcess.StartInfo.FileName = filePath; //startuje aplikacje o wskazanej wyzej sciezce
                context.ApiProcess.StartInfo.UseShellExecute = true;
                context.ApiProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                context.ApiProcess.Start();
                // Init is sent only right after a fresh start, so an already running service is
                // assumed to be initialised.
                nexo.GetRestResponse<string>("Init", RestSharp.Method.Post, nexo.GetSqlParams());
            }
            else
            {
                context.ApiProcess = process[0];

            }
            // The button is shown whenever ApiProcess was set, which both branches do unless an
            // exception is thrown first.
            context.MainAppForm.SetFkApiBtnVisible(context.ApiProcess != null);
        }
    }
}
