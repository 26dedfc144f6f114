using Meltalix.Data.Items;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A login dialog of an accounting program: after OK, Program is the signed-in connection and
    /// DialogItemResult the options chosen with it (module dialogs only).
    /// </summary>
    public interface ILoginFkDialog
    {
        IProgramFKClass Program { get; }
        LoginFkDialogResult DialogItemResult { get; }
        string HelpUrl { get; set; }

        void SetDefaultFirma(string firma);
    }
}
