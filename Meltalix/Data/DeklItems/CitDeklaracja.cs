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
    }
}
