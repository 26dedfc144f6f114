using Fk.Insert;
using Fk.Optima;
using Meltalix.Business;
using Meltalix.Data.Interfaces;

namespace Common.FK.Core;

public static class DeklracjeFKMain
{
    /// <summary>
    /// Picks by the global ContextApp.PROGRAM_TYP, so the type of the passed program is ignored.
    /// </summary>
    public static IDekalracjeFK InitDekalracjeLoader(IProgramFKClass program)
    {
        switch (ContextApp.PROGRAM_TYP)
        {
            case Enums.ProgramFKTyp.Optima:
            {
                var optima = new OptimaDeklaracje(program);

                return optima;
            }
            case Enums.ProgramFKTyp.Insert:
            {
                var insert = new InsertDeklaracje(program);

                return insert;
            }
            // Only Optima and Insert are handled; every other type returns null.
            default:
                return null;
        }
    }
}
