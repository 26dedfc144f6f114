using Common.Enums;
using Meltalix.Data.Interfaces;

namespace Meltalix.Data.DeklItems
{
    /// <summary>
    /// A VAT-7 declaration.
    /// </summary>
    public class Vat7Deklaracja : IDeklaracjaItem
    {
        /// <summary>
        /// Preset, so a new item already reports its declaration type.
        /// </summary>
        public TypDeklaracji Typ { get; set; } = TypDeklaracji.VAT7;
    }
}
