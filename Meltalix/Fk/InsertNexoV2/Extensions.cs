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
            // Under Mono a started .NET program runs under the runtime's process name, so the
            // service started here is also found by its own record.
            var process = NexoApiProcess?.HasExited == false ? new[] { NexoApiProcess } : Process.GetProcessesByName(name); //pobiera liste procesow z podana nazwa
            if (process.Length == 0) //jezeli proces nie wystepuje
            {
                if (!File.Exists(filePath))
                    throw new Exception($"Plik nexoapi.exe nie istnieje pod wskazaną ścieżką.");

                context.ApiProcess = NexoApiProcess = new Process();
                context.ApiProcess.StartInfo.FileName = filePath; //startuje aplikacje o wskazanej wyzej sciezce
                context.ApiProcess.StartInfo.Arguments = nexo.Client.Options.BaseUrl.ToString();
                context.ApiProcess.StartInfo.UseShellExecute = true;
                context.ApiProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                context.ApiProcess.Start();
                // Init is sent only right after a fresh start, so an already running service is
                // assumed to be initialised. The new process needs a moment before it listens:
                // Init is tried again while it runs, for up to 10 s.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        nexo.GetRestResponse<string>("Init", RestSharp.Method.Post, nexo.GetSqlParams());
                        break;
                    }
                    catch (Exception) when (i < 50 && !context.ApiProcess.HasExited)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }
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
