using Meltalix.Data.Items;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A report of the program's own (e.g. an interest note) exported to PDF.
    /// </summary>
    public interface ICustomReport
    {
        void Init(NotaOdsetkItem nota);
        void ExportToPdfFile(string fileName);
    }
}
