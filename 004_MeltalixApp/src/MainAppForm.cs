namespace Meltalix.App
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Main window of the program; the modules are placed in it.
    /// </summary>
    public class MainAppForm : Form
    {
        public MainAppForm()
        {
            Text = MobConstants.APPLICATION_NAME;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(1024, 700);
        }
    }
}
