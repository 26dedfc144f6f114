using Meltalix.App;
using System;
using System.Windows.Forms;

namespace Common.UI
{
    /// <summary>
    /// The program's message boxes: information, error (from an exception or a text) and a yes/no
    /// question.
    /// </summary>
    public static class CommonDialogs
    {
        public static void MessageBoxInfo(string text)
        {
            MessageBox.Show(text, MobConstants.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void MessageBoxError(string text)
        {
            MessageBox.Show(text, MobConstants.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void MessageBoxError(Exception ex)
        {
            MessageBoxError(ex.Message);
        }

        /// <summary>
        /// The title line first, then the exception's message.
        /// </summary>
        public static void MessageBoxError(Exception ex, string title)
        {
            MessageBoxError(title + Environment.NewLine + ex.Message);
        }

        public static DialogResult MessageBoxYesNo(string text)
        {
            return MessageBox.Show(text, MobConstants.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
