using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// A document file attached to an entry of the accounting program.
    /// </summary>
    public class OBDItem : IAddedObject
    {
        public int ID { get; set; }
    }
}
