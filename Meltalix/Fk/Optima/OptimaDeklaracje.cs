using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;

namespace Fk.Optima
{
    /// <summary>
    /// The declaration statuses of a company in the host.
    /// </summary>
    public class OptimaDeklaracje : DeklaracjaCore, IDekalracjeFK
    {
        public OptimaDeklaracje(IProgramFKClass program) : base(program)
        {
        }
    }
}
