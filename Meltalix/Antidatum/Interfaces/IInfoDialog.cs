/*
 * Contract for the inactivity dialog; UserCommit is read once ShowDlg returns.
 */
namespace Antidatum.Interfaces
{
    public interface IInfoDialog
    {
        int CloseSeconds { get; set; }
        bool UserCommit { get; }

        void ShowDlg();
    }
}
