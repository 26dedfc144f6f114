using System.ComponentModel;

namespace Common.Enums
{
    /// <summary>
    /// Legal form of a taxpayer.
    /// </summary>
    public enum RodzajDzialalnosci
    {
        [Description("Jednoosobowa działalność")]
        Jednoosobowa,
        [Description("Działalność na podstawie umowy")]
        NaPodstawieUmowy,
        [Description("Spółka")]
        Wspolka
    }
}
