using System.ComponentModel;

namespace Common.Enums
{
    /// <summary>
    /// Kind of document taken into debt collection.
    /// </summary>
    public enum DokumentTyp
    {
        [Description("Faktura")]
        Faktura,
        [Description("Nota obciążeniowa")]
        NotaObciazeniowa
    }
}
