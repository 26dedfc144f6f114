/*
 * Appends timestamped lines to daily text files under LOGS_DIR, and does nothing when that
 * directory does not exist. AddLog writes flat files named with File_Prefix. AddLog2 writes into a
 * per-day dd-MM-yyyy folder, or a client subfolder inside it, and creates that folder as needed.
 * AddLogEx turns an exception into one text block and sends it through AddLog2 with no client id.
 */
using System;
using System.IO;
using System.Text;

namespace Common.SimpleLogger
{
    public static class LogFile
    {
        public static string LOGS_DIR { get; set; } = string.Empty;
        public static string File_Prefix { get; set; } = string.Empty;

        public static void AddLog(string text)
        {
            if (!Directory.Exists(LOGS_DIR))
            {
                return;
            }

            var date = DateTime.Now;
            // Day and month are not zero-padded here, unlike the folder name built in AddLog2.
            var logFile = Path.Combine(LOGS_DIR, $"log{File_Prefix}_{date.Day}_{date.Month}_{date.Year}.txt");
            var sw = File.AppendText(logFile);

            sw.WriteLine($"{DateTime.Now}, {text}");
            sw.Close();
        }

        public static void AddLog2(string text, string clientId = "")
        {
            if (!Directory.Exists(LOGS_DIR))
            {
                return;
            }

            var date = DateTime.Now;
            var folder = Path.Combine(LOGS_DIR, date.ToString("dd-MM-yyyy"));
            if (!string.IsNullOrEmpty(clientId)) 
            {
                // The resolved client folder is kept only if it stays inside the day folder. A
                // clientId of ".." resolves to LOGS_DIR itself and fails the prefix test, so the
                // line goes to the day folder instead.
                var clientFolder = Path.GetFullPath(Path.Combine(folder, clientId.ClearPath()));
                // The trailing separator stops a sibling folder whose name merely begins with the
                // day folder's name from passing the check.
                var dayFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (clientFolder.StartsWith(dayFolder, StringComparison.Ordinal))
                {
                    folder = clientFolder;
                }
            }

            Directory.CreateDirectory(folder);
            
            var fileName = $"log_{date.Day}_{date.Month}_{date.Year}.txt";
            var logFilePath = Path.Combine(folder, fileName);

            var sw = File.AppendText(logFilePath);

            sw.WriteLine($"{date}, {text}");
            sw.Close();
        }

        public static void AddLogEx(Exception ex, string err_index) 
        {
            var sb = new StringBuilder();
            sb.Append(err_index + ", Message: " + ex.Message + "\n");
            if (ex.InnerException != null)
            {
                sb.Append("InnerEx: " + ex.InnerException.Message + "\n");
            }

            sb.Append("Source: " + ex.Source + "\n");
            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                sb.Append("StackTrace" + ex.StackTrace + "\n");
            }

            LogFile.AddLog2(sb.ToString().TrimEnd('\n'));
        }
    }
}
