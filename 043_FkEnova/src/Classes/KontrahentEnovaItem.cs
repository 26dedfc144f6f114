using Meltalix.Data.Items;

namespace Fk.Enova.Classes
{
    /// <summary>
    /// A contractor of enova: the common contractor data; its Akronim is enova's code.
    /// </summary>
    public class KontrahentEnovaItem : KontrahentItem
    {
    }
}
