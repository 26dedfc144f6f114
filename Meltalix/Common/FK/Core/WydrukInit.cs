/*
 * Returns OptimaWydruki for the given program when the global program type is Optima, and throws
 * for every other type.
 */
using Fk.Optima;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using System;

namespace Common.FK.Core;

public static class WydrukInit
{
    public static IWydruk InitWydruk(IProgramFKClass program)
    {
        if (ContextApp.PROGRAM_TYP == Enums.ProgramFKTyp.Optima)
            return new OptimaWydruki(program);

        throw new Exception("Nieobsługiwany typ programu");
    }
}
