using Fk.Core;
using Meltalix.Data.Interfaces;

namespace Fk.Optima
{
    /// <summary>
    /// The HR and payroll part of the host, for the signed-in program.
    /// </summary>
    public class KadryOptima : IKadryFk
    {
        public OptimaClass Optima { get; }

        public KadryOptima(IProgramFKClass program)
        {
            Optima = (OptimaClass)program;
        }
    }
}
