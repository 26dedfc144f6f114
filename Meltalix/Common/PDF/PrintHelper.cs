using System.Diagnostics;

namespace Common.PDF
{
    /// <summary>
    /// Sends files to the default printer through the system's print action for their type.
    /// </summary>
    public class PrintHelper
    {
        public void MultiPrint(string[] files)
        {
            foreach (var file in files)
                using (var p = Process.Start(new ProcessStartInfo(file) { Verb = "print", UseShellExecute = true, CreateNoWindow = true }))
                    p?.WaitForExit();
        }
    }
}
