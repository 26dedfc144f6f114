using Common.Enums;
using Meltalix.Data.Interfaces;

namespace Meltalix.Data.DeklItems
{
    /// <summary>
    /// A PIT-5 declaration.
    /// </summary>
    public class Pit5Deklaracja : IDeklaracjaItem
    {
        /// <summary>
        /// Preset, so a new item already reports its declaration type.
        /// </summary>
        public TypDeklaracji Typ { get; set; } = TypDeklaracji.PIT5;
    }
}
