using Common.Enums;
using Meltalix.Data.Interfaces;

namespace Meltalix.Data.DeklItems
{
    /// <summary>
    /// A VAT-9M declaration.
    /// </summary>
    public class Vat9MDeklaracja : IDeklaracjaItem
    {
        /// <summary>
        /// Preset, so a new item already reports its declaration type.
        /// </summary>
        public TypDeklaracji Typ { get; set; } = TypDeklaracji.VAT9M;
    }
}
