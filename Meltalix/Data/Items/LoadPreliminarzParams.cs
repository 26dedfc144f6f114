using Common.Enums;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// Which payment-schedule entries to load from the accounting program.
    /// </summary>
    public class LoadPreliminarzParams
    {
        public DokumentTyp DokumentTyp { get; set; }
    }
}
