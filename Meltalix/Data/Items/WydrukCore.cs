using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// Base of the printouts made by an accounting program: the program, the file written and
    /// the last error.
    /// </summary>
    public class WydrukCore
    {
        public IProgramFKClass Program { get; set; }
        public string FileName { get; set; } = string.Empty;
        public string Error { get; set; } = string.Empty;

        public WydrukCore(IProgramFKClass program)
        {
            this.Program = program;
        }
    }
}
