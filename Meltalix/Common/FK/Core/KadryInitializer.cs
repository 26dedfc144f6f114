using Fk.Core;
using Fk.Optima;
using Meltalix.Business;
using Meltalix.Data.Interfaces;

namespace Common.FK.Core;

public class KadryInitializer
{
    /// <summary>
    /// Inicjuj klasę kadr
    /// </summary>
    /// <param name="program">Instancja programu</param>
    /// <returns>Instancja klasy kadr</returns>
    public static IKadryFk Init(IProgramFKClass program)
    {
        if (ContextApp.PROGRAM_TYP == Enums.ProgramFKTyp.Optima)
        {
                return new KadryOptima(program);
        }
        return null;
    }
}
