namespace Meltalix.App
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Start of the desktop program.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainAppForm());
        }
    }
}
