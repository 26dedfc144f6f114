using Meltalix.Data.Items;

namespace Fk.Enova.Classes
{
    /// <summary>
    /// A contractor of enova: the common contractor data; its Akronim is enova's code.
    /// </summary>
    public class KontrahentEnovaItem : KontrahentItem
    {
        /// <summary>
        /// The kind of entity (Wartosc of EnovaClass.RodzajPodmiotu) on sales and on purchase documents.
        /// </summary>
        public int RodzajPodmiotu { get; set; }
        public int RodzajPodmiotuZakup { get; set; }
    }
}
