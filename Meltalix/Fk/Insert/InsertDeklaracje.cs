using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;

namespace Fk.Insert
{
    /// <summary>
    /// The declaration statuses of a company in InsERT GT.
    /// </summary>
    public class InsertDeklaracje : DeklaracjaCore, IDekalracjeFK
    {
        public InsertDeklaracje(IProgramFKClass program) : base(program)
        {
        }
    }
}
