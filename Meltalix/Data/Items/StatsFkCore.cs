using Meltalix.Data.Interfaces;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// Base of the statistics read from an accounting program.
    /// </summary>
    public class StatsFkCore
    {
        protected readonly IProgramFKClass program;

        public StatsFkCore(IProgramFKClass program)
        {
            this.program = program;
        }
    }
}
