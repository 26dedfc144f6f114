using Common.Enums;
using Meltalix.Data.Interfaces;

namespace Meltalix.Data.DeklItems
{
    /// <summary>
    /// A CIT-8 (or CIT-8B) declaration.
    /// </summary>
    public class CitDeklaracja : IDeklaracjaItem
    {
        public TypDeklaracji Typ { get; set; } = TypDeklaracji.CIT8;
        /// <summary>
        /// The tax the declaration leaves to pay.
        /// </summary>
        public decimal DoZaplaty { get; set; }
    }
}
