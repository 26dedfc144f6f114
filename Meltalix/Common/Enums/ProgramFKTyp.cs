using System.ComponentModel;

namespace Common.Enums
{
    /// <summary>
    /// Accounting programs the desktop program connects to.
    /// </summary>
    public enum ProgramFKTyp
    {
        /// <summary>
        /// Description holds each program's name. Members have no explicit values, so reordering
        /// them changes their numbers.
        /// </summary>
        [Description("Optima")]
        Optima,
        [Description("Insert GT")]
        Insert,
        [Description("Enova")]
        Enova,
        [Description("Moje Biuro")]
        MojeBiuro,
        [Description("Insert nexo")]
        InsertNexo,
        [Description("Insert nexo (API)")]
        InsertNexo2
    }
}
