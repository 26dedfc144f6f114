/*
 * Returns the IStatsFk implementation for the global ContextApp.PROGRAM_TYP, constructed around
 * the given program. Optima, Insert and both Nexo variants are covered. Enova, MojeBiuro and any
 * other type get null rather than an exception, so callers must check for null.
 */
using Fk.Insert;
using Fk.Optima;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Fk.InsertNexo;
using Fk.InsertNexoV2;

namespace Common.FK.Core;

public class StatsMain
{
    public static IStatsFk InitStats(IProgramFKClass program)
    {
        switch (ContextApp.PROGRAM_TYP)
        {
            case Enums.ProgramFKTyp.Optima:
                return new OptimaStats(program);
            case Enums.ProgramFKTyp.Insert:
                return new InsertStats(program);
            case Enums.ProgramFKTyp.InsertNexo:
                return new Fk.InsertNexo.InsertNexoStats(program);
            case Enums.ProgramFKTyp.InsertNexo2:
                return new Fk.InsertNexoV2.InsertNexoStats(program);
            default:
                return null;
        }
    }

}
