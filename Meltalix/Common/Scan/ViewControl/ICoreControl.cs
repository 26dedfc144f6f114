using Meltalix.DB.Model;
using MeltalixOCR.DaneFaktury;

namespace Common.Scan.ViewControl
{
    /// <summary>
    /// A program's posting control as the document window drives it: it fills its lists, shows the
    /// scanned invoice (or the program's entry of a posted one), checks the form and saves the entry
    /// in the program.
    /// </summary>
    public interface ICoreControl
    {
        string DefaultRejestr { get; set; }
        void LoadDataSources();
        void SetScanSource(Faktura faktura);
        void GetDataFromFK(DaneFaktury df);
        bool CheckForm();
        bool NewDocument();
        void AfterShow();
        void OnClose();
    }
}
