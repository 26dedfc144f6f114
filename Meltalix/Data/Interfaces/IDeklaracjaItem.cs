using Common.Enums;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// A tax declaration read from the accounting program.
    /// </summary>
    public interface IDeklaracjaItem
    {
        TypDeklaracji Typ { get; }
    }
}
