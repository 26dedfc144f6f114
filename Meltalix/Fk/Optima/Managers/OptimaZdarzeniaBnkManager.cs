using Meltalix.Data.Interfaces;

namespace Fk.Optima.Managers
{
    /// <summary>
    /// The bank events (payment schedule) of the host, for the program it is initialised with.
    /// </summary>
    public class OptimaZdarzeniaBnkManager : IZdarzeniaBnkManager
    {
        public OptimaClass Optima { get; private set; }

        public void Init(IProgramFKClass program)
        {
            Optima = (OptimaClass)program;
        }
    }
}
