/*
 * Chooses the declaration implementation from the global ContextApp.PROGRAM_TYP, not from the
 * given program's own type, and passes the program to its constructor. Only Optima and Insert are
 * handled; every other type yields null.
 */
using Fk.Insert;
using Fk.Optima;
using Meltalix.Business;
using Meltalix.Data.Interfaces;

namespace Common.FK.Core;

public static class DeklracjeFKMain
{
    public static IDekalracjeFK InitDekalracjeLoader(IProgramFKClass program)
    {
        switch (ContextApp.PROGRAM_TYP)
        {
            case Enums.ProgramFKTyp.Optima:
            {
                return new OptimaDeklaracje(program);
            }
            case Enums.ProgramFKTyp.Insert:
            {
                return new InsertDeklaracje(program);
            }
            default:
                return null;
        }
    }
}
