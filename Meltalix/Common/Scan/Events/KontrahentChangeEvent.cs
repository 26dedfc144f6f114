using Meltalix.Data.Interfaces;

namespace Common.Scan.Events
{
    /// <summary>
    /// The contractor chosen in a contractor input; null when it was cleared.
    /// </summary>
    public class KontrahentChangeEvent
    {
        public IKontrahentItem Kontrahent { get; set; }
    }
}
